// Stand-in for EasyTouch (a touch screen is not rebuilt): a joystick held by the host raises its
// move event every frame, and its move-end event when let go.
using UnityEngine;

public class Gesture
{
}

public class MovingJoystick
{
    public string joystickName;
    public Vector2 joystickAxis;
}

public class EasyJoystick : MonoBehaviour
{
    public delegate void JoystickMoveHandler(MovingJoystick move);

    public static event JoystickMoveHandler On_JoystickMove;
    public static event JoystickMoveHandler On_JoystickMoveEnd;

    private bool held;
    private Vector2 axis;

    public void Hold(float x, float y)
    {
        held = true;
        axis = new Vector2(x, y);
    }

    public void Release()
    {
        held = false;
        if (On_JoystickMoveEnd != null) On_JoystickMoveEnd(Moving());
    }

    private MovingJoystick Moving()
    {
        MovingJoystick move = new MovingJoystick();
        move.joystickName = name;
        move.joystickAxis = axis;
        return move;
    }

    void Update()
    {
        if (held && On_JoystickMove != null) On_JoystickMove(Moving());
    }
}
