/*
 * Drives whole battles through Game.Run or Game.RunIn as newline-separated script commands (click,
 * stick, release, wait, get, call, show, gui, slide) and checks the text those runs print. Each
 * test builds one script, runs it once, and reads its results from the part of the output that
 * Game.After picks out by a command's text and occurrence number. Tests that call Game.RunIn twice
 * with the same Game.NewFolder folder share that folder between the runs. The weapon test reads
 * the PlayerPrefs.txt file that its run leaves there.
 */
using System.Text.RegularExpressions;
using Xunit;

public class BattleTests
{
    /// <summary>
    /// Enters single mode, creates a room on map 1 and waits 2 seconds, so that every command
    /// appended after it runs inside the battle.
    /// </summary>
    const string Map = "click MainMenuUIControl.clickMenuToSingleMode\nclick SelectMapUIControl.clickForCreateRealRoom selectMap1\nwait 2\n";

    /// <summary>
    /// Prepends the login and Map steps, so a test passes only the battle commands and gets back
    /// the whole printed output of one run.
    /// </summary>
    static string Battle(string commands) { return Game.Run(Game.Login + Map + commands); }

    /// <summary>
    /// The search text is escaped, so dots, brackets and parentheses in it match literally;
    /// Regex.Matches counts matches that do not overlap.
    /// </summary>
    static int Count(string text, string what) { return Regex.Matches(text, Regex.Escape(what)).Count; }

    [Fact]
    public void WeaponsStartWithTheMainGunAndSwitchThroughTheButtons()
    {
        // Gun 12 is refused with a mask message, and neither it nor gun 15 moves the index off 0;
        // gun 3 becomes the index at once but is shown only after a delay; the gui command
        // switches straight to 17.
        string output = Battle("show\nget WeaponManager.cur_gun\nget Panel_battleBtn_02.btn_aim\nget Panel_battleBtn_02.btn_main_wp.gunID\n"
            + "click SelectGun.switchGun selectGun12\nshow\nwait 2.1\nclick SelectGun.switchGun selectGun15\nget WeaponManager.index\n"
            + "click SelectGun.switchGun selectGun3\nget WeaponManager.index\nget WeaponScript.gameObject weapon3\nwait 0.5\n"
            + "get WeaponScript.gameObject weapon0\nget WeaponScript.gameObject weapon3\nget MuzzleFlash_ctrl.MuzzleFlash_rend.enabled weapon0\n"
            + "gui CW 17\nwait 0.1\nget WeaponManager.index\nget Panel_battleBtn_02.btn_aim");
        // The grenade label shows a starting stock of 5.
        Assert.Contains("label handbombNum: 5", Game.After(output, "show"));
        Assert.Contains("cur_gun = weapon0 (active)", output);
        // Gun 0 has no aim button, while gun 17 does, as the last assertion shows.
        Assert.Contains("btn_aim (inactive)", Game.After(output, "get Panel_battleBtn_02.btn_aim"));
        Assert.Contains("gunID = 0", output);
        // The second show, just after the click on gun 12, carries the mask text.
        Assert.Contains("label lab_maskContent: 该枪械威力过大，暂不开放，正在改造中。", Game.After(output, "show", 2));
        Assert.Contains("index = 0", Game.After(output, "get WeaponManager.index"));
        Assert.Contains("index = 3", Game.After(output, "get WeaponManager.index", 2));
        Assert.Contains("weapon3 (inactive)", Game.After(output, "get WeaponScript.gameObject weapon3"));
        // The swap to weapon3 is logged only once the 0.5 second wait has passed, although the
        // index already read 3 before it.
        Assert.Contains("selectWeapon weapon3", Game.After(output, "wait 0.5", 2));
        Assert.Contains("weapon0 (inactive)", output);
        Assert.Contains("weapon3 (active)", Game.After(output, "get WeaponScript.gameObject weapon3", 2));
        Assert.Contains("enabled = False", Game.After(output, "get MuzzleFlash_ctrl.MuzzleFlash_rend.enabled weapon0"));
        // The gui command "CW 17" sets the index to 17 without the button delay that gun 3 went
        // through.
        Assert.Contains("index = 17", Game.After(output, "get WeaponManager.index", 3));
        Assert.Contains("btn_aim (active)", Game.After(output, "get Panel_battleBtn_02.btn_aim", 2));
    }

    [Fact]
    public void TheKnifeHitsBrieflyAndGrenadesRunOut()
    {
        // One full throw is a fire click followed by the grenade reset click.
        string throwOne = "click WeaponManager.fire_handbomb\nclick WeaponManager.auto_reset__from_Handbomb\n";
        // The two fire clicks before the first reset use up only one grenade (5 down to 4); the
        // four throws after it bring the stock to 0, and a further click neither shows the grenade
        // nor goes below 0.
        string output = Battle("click WeaponManager.fire_knife\nget BattleUIControl.isStartFire\nget WeaponManager.cur_gun\n"
            + "get WeaponManager.knife_obj\nget CharacterAnimation.knife_obj\nwait 0.1\nget BattleUIControl.isStartFire\n"
            + "click WeaponManager.auto_reset__from_Knife\nget WeaponManager.cur_gun\nget WeaponManager.knife_obj\n"
            + "click WeaponManager.fire_handbomb\nclick WeaponManager.fire_handbomb\nwait 0.1\nshow\nget BattleUIControl.isStartFire\nclick WeaponManager.auto_reset__from_Handbomb\n"
            + throwOne + throwOne + throwOne + throwOne + "wait 0.1\nget WeaponManager.handbomb_Num_left\nget auot_check_handbomb.ui_sprite_01.enabled\n"
            + "click WeaponManager.fire_handbomb\nget WeaponManager.handbomb_obj\nget WeaponManager.handbomb_Num_left");
        // While the knife is out, the fire flag is set and the held gun is hidden.
        Assert.Contains("isStartFire = True", Game.After(output, "get BattleUIControl.isStartFire"));
        Assert.Contains("cur_gun = weapon0 (inactive)", Game.After(output, "get WeaponManager.cur_gun"));
        Assert.Contains("knife_obj = knife_obj (active)", output);
        // The knife shows as knife_obj in first person and as tp_knife on the third-person body,
        // and the body's animator gets the knf_in and knf_out states.
        Assert.Contains("knife_obj = tp_knife (active)", output);
        Assert.Contains("Animator thirdPersonBody: knf_in_State = 1\nAnimator thirdPersonBody: knf_out_State = 2", output);
        // About 0.1 seconds after the stab the fire flag is clear again, and the knife reset
        // brings the gun back.
        Assert.Contains("isStartFire = False", Game.After(output, "get BattleUIControl.isStartFire", 2));
        Assert.Contains("cur_gun = weapon0 (active)", Game.After(output, "get WeaponManager.cur_gun", 2));
        Assert.Contains("knife_obj = knife_obj (inactive)", output);
        // 4 and not 3: the second fire click, made before any reset, did not throw another
        // grenade.
        Assert.Contains("label handbombNum: 4", Game.After(output, "show"));
        Assert.Contains("isStartFire = False", Game.After(output, "get BattleUIControl.isStartFire", 3));
        Assert.Contains("handbomb_Num_left = 0", Game.After(output, "get WeaponManager.handbomb_Num_left"));
        // With the stock at 0, the grenade sprite is switched off.
        Assert.Contains("ui_sprite_01.enabled = False", output);
        Assert.Contains("handbomb_obj (inactive)", output);
        Assert.Contains("handbomb_Num_left = 0", Game.After(output, "get WeaponManager.handbomb_Num_left", 2));
    }

    [Fact]
    public void SticksAndScreenEdgesSetTheSharedAxes()
    {
        // Reads the movement axis and both look axes after a 0.1 second wait while a stick is
        // held.
        string axes = "wait 0.1\nget JoystickControl.moveJoyStickX\nget JoystickControl.rotateJoyStickX\nget JoystickControl.rotateJoyStickY\n";
        // Reads the camera pitch as a local Euler x (0 to 360, so 295.53 stands for -64.47)
        // together with the limit state.
        string pitch = "get FPSMouseLook.transform.localEulerAngles.x MainCamera\nget auto_rotate_limit.cur_state\n";
        string output = Battle("stick move_Joystick 0.5 0.5\n" + axes + "release move_Joystick\nstick LeftJoystick 0.5 0.5\n" + axes
            + "release LeftJoystick\nstick fire_Joystick 0.5 0.5\n" + axes + "release fire_Joystick\nstick rotate_Joystick 0.5 0.5\n" + axes
            + "release rotate_Joystick\nstick fire_Joystick 0 1\nwait 8\n" + pitch + "wait 1\n" + pitch + "release fire_Joystick\n"
            + "stick fire_Joystick 0.5 0.5\n" + axes + "release fire_Joystick\n" + axes + "stick fire_Joystick 0 -1\nwait 16\n" + pitch
            + "wait 1\n" + pitch + "stick fire_Joystick 0 1\nwait 0.5\n" + pitch + "release fire_Joystick\n"
            + "call JoystickControl.Screen_left_onPress\nget JoystickControl.rotateJoyStickX\ncall JoystickControl.Screen_right_onPress\n"
            + "get JoystickControl.rotateJoyStickX\ncall JoystickControl.Screen_onRelease\nget JoystickControl.isRotateJoyStick");
        // The same (0.5, 0.5) push gives 0.495 on move_Joystick but 0.35 on LeftJoystick.
        Assert.Contains("moveJoyStickX = 0.495", Game.After(output, "get JoystickControl.moveJoyStickX"));
        Assert.Contains("moveJoyStickX = 0.35", Game.After(output, "get JoystickControl.moveJoyStickX", 2));
        // The fire stick held at (0.5, 0.5) feeds both look axes, 0.424 and 0.212, a 2:1 ratio of
        // X to Y.
        Assert.Contains("rotateJoyStickX = 0.424", Game.After(output, "get JoystickControl.rotateJoyStickX", 3));
        Assert.Contains("rotateJoyStickY = 0.212", Game.After(output, "get JoystickControl.rotateJoyStickY", 3));
        // rotate_Joystick held at (0.5, 0.5) gives a full 1 on X and nothing on Y.
        Assert.Contains("rotateJoyStickX = 1", Game.After(output, "get JoystickControl.rotateJoyStickX", 4));
        Assert.Contains("rotateJoyStickY = 0\n", Game.After(output, "get JoystickControl.rotateJoyStickY", 4));
        // Up to the upper limit (a negative pitch), held there; down to the lower one, held; back up.
        string x = "get FPSMouseLook.transform.localEulerAngles.x MainCamera";
        // Holding the fire stick up for 8 seconds stops at 295.53, that is -64.47, and sets the
        // limit state to 100; one more second held changes nothing.
        Assert.Contains("x = 295.53\n", Game.After(output, x));
        Assert.Contains("cur_state = 100", Game.After(output, "get auto_rotate_limit.cur_state"));
        Assert.Contains("x = 295.53\n", Game.After(output, x, 2));
        // Held down for 16 seconds the pitch stops at +64.408 with state -100, so the two limits
        // differ slightly in size.
        Assert.Contains("x = 64.408\n", Game.After(output, x, 3));
        Assert.Contains("cur_state = -100", Game.After(output, "get auto_rotate_limit.cur_state", 3));
        Assert.Contains("x = 64.408\n", Game.After(output, x, 4));
        // Pushing up again for 0.5 seconds lifts the pitch off the lower limit, from 64.408 to
        // 59.368, that is 5.04 degrees.
        Assert.Contains("x = 59.368\n", Game.After(output, x, 5));
        // Only while the fire stick is held does it feed the look axis; once released the read
        // gives 0 X.
        Assert.Contains("rotateJoyStickX = 0.6", Game.After(output, "get JoystickControl.rotateJoyStickX", 5));
        Assert.Contains("rotateJoyStickY = 0", Game.After(output, "get JoystickControl.rotateJoyStickY", 5));
        Assert.Contains("rotateJoyStickX = 0", Game.After(output, "get JoystickControl.rotateJoyStickX", 6));
        // The left and right screen halves set the look X axis to -1 and +1; the release clears
        // the rotating flag.
        Assert.Contains("rotateJoyStickX = -1", Game.After(output, "get JoystickControl.rotateJoyStickX", 7));
        Assert.Contains("rotateJoyStickX = 1", Game.After(output, "get JoystickControl.rotateJoyStickX", 8));
        Assert.Contains("isRotateJoyStick = False", output);
    }

    [Fact]
    public void MovingWalksRunsJumpsCrouchesAndSendsDirectionCodes()
    {
        // Walks sideways with LeftJoystick, runs forward with move_Joystick, moves back-left,
        // jumps, crouches, then swaps to guns 2 and 5 while standing still.
        string output = Battle("stick LeftJoystick 0.5 0\nwait 1\nrelease LeftJoystick\nget FPScontroller.transform.position\n"
            + "get FPScontroller.Running\nstick move_Joystick 0 1\nwait 1\nrelease move_Joystick\nget FPScontroller.Running\n"
            + "get FPScontroller.transform.position\nstick move_Joystick -1 -1\nwait 0.3\nrelease move_Joystick\n"
            + "click Panel_battleBtn_02.btn_jump\nwait 0.3\nget FPScontroller.grounded\nget FPScontroller.transform.position\nwait 1\n"
            + "get FPScontroller.grounded\nclick Panel_battleBtn_02.btn_crouch\nwait 0.1\nget FPScontroller.crouch\n"
            + "click SelectGun.switchGun selectGun2\nwait 1\nclick SelectGun.switchGun selectGun5\nwait 1");
        // Half a sideways push held for one second moves 0.474 along x and nothing on y or z.
        Assert.Contains("position = (0.474, 0, 0)", output);
        Assert.Contains("Running = False", output);
        // A full forward push turns running on, and the forward run ends at z 3.316.
        Assert.Contains("Running = True", output);
        Assert.Contains("position = (0.49, 0, 3.316)", output);
        string walk = Game.After(output, "wait 1", 2);
        // The sideways walk sends code 4 five or six times in its one-second hold; the range
        // allows for timing jitter.
        Assert.InRange(Count(walk, "walk_cg = 4"), 5, 6);
        Assert.Contains("walk_cg = 1\n", Game.After(output, "wait 1", 3));
        Assert.Contains("walk_cg = 7\n", Game.After(output, "wait 0.3"));
        Assert.Contains("grounded = False", output);
        // The position read 0.3 seconds after the jump has y strictly between 0 and 1, so the
        // player is in the air; a second later grounded is True again.
        Assert.Matches("position = \\([-0-9.]+, 0\\.[0-9]+, [0-9.]+\\)", Game.After(output, "get FPScontroller.transform.position", 3));
        Assert.Contains("grounded = True", output);
        Assert.Contains("crouch = True", output);
        // Crouched, the direction code becomes 11.
        Assert.Contains("walk_cg = 11\n", Game.After(output, "wait 0.3", 2));
        // Still crouched with the stick released, gun 2 makes the code 13 and gun 5 makes it 12.
        Assert.Contains("walk_cg = 13\n", Game.After(output, "wait 1", 5));
        Assert.Contains("walk_cg = 12\n", Game.After(output, "wait 1", 6));
    }

    [Fact]
    public void TheLookStickTurnsBySensitivityTimesTheSetupFactor()
    {
        // The two runs below share this folder, so anything the first run saves is there when the
        // second starts.
        string folder = Game.NewFolder();
        string output = Game.RunIn(folder, Game.Login + Map + "stick RightJoystick 1 0\nwait 1\nrelease RightJoystick\n"
            + "get FPSMouseLook.transform.eulerAngles Player\nslide SetupUIControl.controlProgressBar 0.6\nwait 0.1\n"
            + "stick RightJoystick 1 0\nwait 1\nrelease RightJoystick\nget FPSMouseLook.transform.eulerAngles Player\n"
            + "stick RightJoystick 0 1\nwait 3\nget FPSMouseLook.rotationY MainCamera\nget FPSMouseLook.transform.localEulerAngles MainCamera\nrelease RightJoystick");
        // A full right push held for one second turns the player 34.8 degrees.
        Assert.Contains("eulerAngles = (0, 34.8, 0)", output);
        // After the slider moves to 0.6, the same push adds 104.4 - 34.8 = 69.6 degrees, twice the
        // first turn.
        Assert.Contains("eulerAngles = (0, 104.4, 0)", output);
        Assert.Contains("rotationY = 80", output);
        // 80 up from the 1.47 down that the aim at the enemy gave the view at the start.
        Assert.Contains("localEulerAngles = (281.469, ", output);
        // Second run in the same folder: reads the look sensitivity before and after scoping the
        // sniper gun 17.
        string aimed = Game.RunIn(folder, Game.Login + Map + "get FPSMouseLook.currentSensitivity MainCamera\n"
            + "click SelectGun.switchGun selectGun17\nwait 0.6\nclick Panel_battleBtn_02.btn_aim_click\nwait 0.1\nget FPSMouseLook.currentSensitivity MainCamera");
        Assert.Contains("currentSensitivity = 2.4", Game.After(aimed, "get FPSMouseLook.currentSensitivity MainCamera"));
        // Scoping halves the sensitivity, from 2.4 to 1.2.
        Assert.Contains("currentSensitivity = 1.2", Game.After(aimed, "get FPSMouseLook.currentSensitivity MainCamera", 2));
    }

    [Fact]
    public void TheCrosshairOnAnEnemyFiresAndDrawsTheViewUnlessBlocked()
    {
        // The view starts on the enemy at about 1 degree of pitch and yaw; a 0.3 second turn right
        // takes the crosshair off, and switching to the bandit team stops auto fire even after
        // turning back.
        string output = Battle("get BattleUIControl.can_auto_fire\nget JoystickControl.rotate_state\nget FPSMouseLook.transform.localEulerAngles MainCamera\n"
            + "stick RightJoystick 1 0\nwait 0.3\nrelease RightJoystick\nwait 0.1\nget BattleUIControl.can_auto_fire\nget JoystickControl.rotate_state\n"
            + "stick RightJoystick -1 0\nwait 0.3\nrelease RightJoystick\nwait 0.1\nclick BattleUIControl.clickSelectTeam btn_choose_bandit_obj\n"
            + "wait 0.1\nget BattleUIControl.can_auto_fire");
        Assert.Contains("can_auto_fire = True", Game.After(output, "get BattleUIControl.can_auto_fire"));
        // On the enemy, rotate_state is 2; off it, rotate_state is 1.
        Assert.Contains("rotate_state = 2", Game.After(output, "get JoystickControl.rotate_state"));
        Assert.Matches("localEulerAngles = \\(1\\.[0-9]+, 1\\.[0-9]+, ", output);
        Assert.Contains("can_auto_fire = False", Game.After(output, "get BattleUIControl.can_auto_fire", 2));
        Assert.Contains("rotate_state = 1", Game.After(output, "get JoystickControl.rotate_state", 2));
        Assert.Contains("can_auto_fire = False", Game.After(output, "get BattleUIControl.can_auto_fire", 3));

        // Second battle: walk right behind the wall, then turn the fire stick left for 0.5333
        // seconds to face the enemy through the wall.
        string blocked = Battle("stick move_Joystick 1 0\nwait 1\nrelease move_Joystick\nwait 0.6\nget FPSMouseLook.transform.localEulerAngles MainCamera\n"
            + "stick fire_Joystick -1 0\nwait 0.5333\nrelease fire_Joystick\nwait 1\nget JoystickControl.rotate_state\n"
            + "get FPSMouseLook.transform.localEulerAngles MainCamera\nget BattleUIControl.can_auto_fire");
        Assert.Contains("rotate_state = 1", blocked);
        // The two angle readings must give identical text, so the blocked enemy did not draw the
        // view at all.
        Assert.Equal(Game.After(blocked, "get FPSMouseLook.transform.localEulerAngles MainCamera"),
            Game.After(blocked, "get FPSMouseLook.transform.localEulerAngles MainCamera", 2));
        Assert.Contains("can_auto_fire = False", blocked);
    }

    [Fact]
    public void TheLadderLatchesClimbsAndLetsGo()
    {
        // Walking right for 3.4 seconds reaches the ladder and latches onto it; both battles below
        // start with this.
        string reach = "stick move_Joystick 1 0\nwait 3.4\nrelease move_Joystick\nget LadderPlayer.latchedToLadder\n";
        // Forward climbs (down while looking down); sideways only moves along the ladder.
        string output = Battle(reach + "stick move_Joystick 1 0\nwait 0.5\nrelease move_Joystick\nget FPScontroller.transform.position\n"
            + "stick move_Joystick 0 1\nwait 0.5\nrelease move_Joystick\nget FPScontroller.transform.position\n"
            + "stick RightJoystick 0 -1\nwait 1\nrelease RightJoystick\nstick move_Joystick 0 1\nwait 0.3\nrelease move_Joystick\n"
            + "get FPScontroller.transform.position\nclick Panel_battleBtn_02.btn_jump\nwait 0.1\nget LadderPlayer.latchedToLadder");
        Assert.Contains("latchedToLadder = True", Game.After(output, "get LadderPlayer.latchedToLadder"));
        // The sideways push leaves the position at (8.633, 0, 0).
        Assert.Contains("position = (8.633, 0, 0)", output);
        // Forward for 0.5 seconds climbs 1.96.
        Assert.Contains("position = (8.633, 1.96, 0)", output);
        // After looking down, forward for 0.3 seconds goes down 1.96 - 0.84 = 1.12.
        Assert.Contains("position = (8.633, 0.84, 0)", output);
        // The jump button lets go of the ladder.
        Assert.Contains("latchedToLadder = False", Game.After(output, "get LadderPlayer.latchedToLadder", 2));
        // Holding forward for a full second from the latch point ends with latchedToLadder False.
        string top = Battle(reach + "stick move_Joystick 0 1\nwait 1\nget LadderPlayer.latchedToLadder");
        Assert.Contains("latchedToLadder = False", Game.After(top, "get LadderPlayer.latchedToLadder", 2));
    }

    [Fact]
    public void AWeaponItemIsAssignedAndClearedOnlyWhileItIsTheOne()
    {
        // Holds a left walk throughout (it is never released) and samples the pickup target at
        // 1.5, 2.2, 3.0 and 3.8 seconds.
        string output = Battle("stick move_Joystick -1 0\nwait 1.5\nget WeaponPickUp.WeaponToPick\nwait 0.7\nget WeaponPickUp.WeaponToPick\n"
            + "wait 0.8\nget WeaponPickUp.WeaponToPick\nwait 0.8\nget WeaponPickUp.WeaponToPick");
        Assert.Contains("WeaponToPick = weaponItem1", Game.After(output, "get WeaponPickUp.WeaponToPick"));
        Assert.Contains("WeaponToPick = weaponItem2", Game.After(output, "get WeaponPickUp.WeaponToPick", 2));
        // Passing out of item1's reach after item2 was assigned leaves item2 in place; only
        // leaving item2 clears the target to null.
        Assert.Contains("WeaponToPick = weaponItem2", Game.After(output, "get WeaponPickUp.WeaponToPick", 3));
        Assert.Contains("WeaponToPick = null", Game.After(output, "get WeaponPickUp.WeaponToPick", 4));
    }

    [Fact]
    public void AimingTheSniperSlowsTheFireStickAndShowsTheScope()
    {
        // Scopes gun 17, checks the scope and the look speed, unscopes, scopes again and then
        // cancels with the knife, and finally scopes and swaps to gun 4.
        string output = Battle("click SelectGun.switchGun selectGun17\nwait 0.6\nclick Panel_battleBtn_02.btn_aim_click\nwait 0.1\n"
            + "get WeaponScript.aimed weapon17\nshow\nget SniperScope.objectsToDeactivate\nstick fire_Joystick 1 0\nwait 0.1\n"
            + "get JoystickControl.rotateJoyStickX\nrelease fire_Joystick\nclick Panel_battleBtn_02.btn_aim_click\nwait 0.1\nshow\n"
            + "get SniperScope.objectsToDeactivate\nclick Panel_battleBtn_02.btn_aim_click\nclick WeaponManager.fire_knife\n"
            + "click WeaponManager.auto_reset__from_Knife\nget WeaponScript.aimed weapon17\nget JoystickControl.is_sniper_aiming\nget Panel_battleBtn_02.btn_aim\n"
            + "click Panel_battleBtn_02.btn_aim_click\nclick SelectGun.switchGun selectGun4\nstick fire_Joystick 1 0\nwait 0.1\nget JoystickControl.rotateJoyStickX");
        Assert.Contains("aimed = True", Game.After(output, "get WeaponScript.aimed weapon17"));
        // The scope texture is drawn at x -8 and 1296 by 720 while aimed.
        Assert.Contains("gui: DrawTexture (x:-8, y:0, width:1296, height:720) scope", Game.After(output, "show"));
        Assert.Contains("[0] sniperModel (inactive)\n  [1] crosshair (inactive)", output);
        // 0.18 is 0.3 times the 0.6 that the same fire-stick push gives after the swap to gun 4.
        Assert.Contains("rotateJoyStickX = 0.18", output);
        // Once unscoped, the show output has no gui draw at all, and the sniper model and
        // crosshair are active again.
        Assert.DoesNotContain("gui:", Game.After(output, "show", 2));
        Assert.Contains("[0] sniperModel (active)\n  [1] crosshair (active)", output);
        // A knife stab while scoped drops the aim and the sniper-aiming flag, and brings back the
        // aim button.
        Assert.Contains("aimed = False", Game.After(output, "get WeaponScript.aimed weapon17", 2));
        Assert.Contains("is_sniper_aiming = False", output);
        Assert.Contains("btn_aim (active)", output);
        // Swapping guns while aimed gives back the full 0.6.
        Assert.Contains("rotateJoyStickX = 0.6", Game.After(output, "get JoystickControl.rotateJoyStickX", 2));
    }

    [Fact]
    public void TheHeldGunFiresAtTheEnemyUnderTheCrosshairAndReloads()
    {
        // The crosshair starts on the enemy. Gun 0: damage 30, clip 12 of 90, a shot every 5 frames;
        // gun 4: damage 45, clip 25; gun 16: clip 1 of 5. The enemy's HitBox adds 10 a shot.
        string folder = Game.NewFolder();
        // Waits only 1.2 seconds instead of Map's 2, so the first readings are taken 0.8 seconds
        // earlier in the battle.
        string enter = Game.Login + "click MainMenuUIControl.clickMenuToSingleMode\nclick SelectMapUIControl.clickForCreateRealRoom selectMap1\nwait 1.2\n";
        string gun0 = "get PlayerDamage.hitPoints\nget WeaponScript.bulletsLeft weapon0\nget WeaponScript.bulletsInReserve weapon0\n";
        // First run fires gun 0 at the enemy through several waits, reads ammo and hit points
        // between them, turns off the enemy, and finally picks wep_choose_04 as the main weapon
        // for the second run.
        string output = Game.RunIn(folder, enter + gun0 + "wait 0.1333\nget PlayerDamage.hitPoints\n"
            + "get MuzzleFlash_ctrl.MuzzleFlash_rend.enabled weapon0\nget MuzzleFlash_ctrl.MuzzleFlash_rend.enabled tp_gun\n"
            + "wait 1\n" + gun0 + "wait 1\n" + gun0 + "wait 2\n" + gun0 + "stick RightJoystick 1 0\nwait 0.3\nrelease RightJoystick\n"
            + "wait 1\n" + gun0 + "click Panel_SelectRole_ctrl.btn_into__main_wp_New\nclick choose_Wep_frame.choose_me wep_choose_04");
        string hp = "get PlayerDamage.hitPoints", left = "get WeaponScript.bulletsLeft weapon0", reserve = "get WeaponScript.bulletsInReserve weapon0";
        // Each shot takes 30 + 10 = 40: 100 - 40 = 60, then 20 after the next shot, then 0.
        Assert.Contains("hitPoints = 60", Game.After(output, hp));
        Assert.Contains("bulletsLeft = 11", Game.After(output, left));
        // 90 - 12 = 78: the reserve read is the 90 rounds less the loaded clip of 12.
        Assert.Contains("bulletsInReserve = 78", Game.After(output, reserve));
        Assert.Contains("trigger fire_2_trigger", Game.After(output, "wait 0.1333"));
        Assert.Contains("hitPoints = 20", Game.After(output, hp, 2));
        Assert.Contains("enabled = True", Game.After(output, "get MuzzleFlash_ctrl.MuzzleFlash_rend.enabled weapon0"));
        Assert.Contains("enabled = True", Game.After(output, "get MuzzleFlash_ctrl.MuzzleFlash_rend.enabled tp_gun"));
        // Six fire triggers fall inside one second of holding the crosshair on the enemy.
        Assert.Equal(6, Count(Game.After(output, "wait 1", 2), "trigger fire_2_trigger"));
        Assert.Contains("hitPoints = 0", Game.After(output, hp, 3));
        Assert.Contains("bulletsLeft = 4", Game.After(output, left, 2));
        Assert.Contains("bulletsLeft = 0", Game.After(output, left, 3));
        Assert.Contains("bulletsInReserve = 78", Game.After(output, reserve, 3));
        // After the clip runs out, the reload takes a full clip (78 - 12 = 66), and three more
        // shots leave 9.
        Assert.Contains("bulletsLeft = 9", Game.After(output, left, 4));
        Assert.Contains("bulletsInReserve = 66", Game.After(output, reserve, 4));
        // With the crosshair turned off the enemy, no trigger fires and the clip stays at 9.
        Assert.DoesNotContain("trigger", Game.After(output, "wait 1", 4));
        Assert.Contains("bulletsLeft = 9", Game.After(output, left, 5));

        // The same walk behind the wall and turn toward the enemy as the blocked battle above.
        string walkBehindTheWall = "stick move_Joystick 1 0\nwait 1\nrelease move_Joystick\nwait 0.6\nstick fire_Joystick -1 0\nwait 0.5333\nrelease fire_Joystick\n";
        // Starts with gun 4, chosen as the main weapon at the end of the first run, then empties
        // gun 16 and comes back to gun 4 behind the wall.
        string second = Game.RunIn(folder, enter + "get PlayerDamage.hitPoints\nget WeaponScript.bulletsLeft weapon4\nclick SelectGun.switchGun selectGun16\n"
            + "wait 10\nget WeaponScript.bulletsLeft weapon16\nget WeaponScript.bulletsInReserve weapon16\nwait 2\nclick SelectGun.switchGun selectGun4\n"
            + "wait 0.6\n" + walkBehindTheWall + "get WeaponScript.bulletsLeft weapon4\nwait 1\nget WeaponScript.bulletsLeft weapon4");
        // Gun 4 does 45 + 10 = 55, so one shot leaves 100 - 55 = 45, and its clip of 25 shows 24.
        Assert.Contains("hitPoints = 45", second);
        Assert.Contains("bulletsLeft = 24", Game.After(second, "get WeaponScript.bulletsLeft weapon4"));
        // Gun 16 fires five times in ten seconds and ends at 0 loaded and 0 in reserve, after
        // which it stays silent.
        Assert.Equal(5, Count(Game.After(second, "wait 10"), "trigger fire_2_trigger"));
        Assert.Contains("bulletsLeft = 0", second);
        Assert.Contains("bulletsInReserve = 0", second);
        Assert.DoesNotContain("trigger", Game.After(second, "wait 2"));
        // Behind the wall gun 4 keeps 22 rounds and fires no trigger for the whole second.
        Assert.Contains("bulletsLeft = 22", Game.After(second, "get WeaponScript.bulletsLeft weapon4", 2));
        Assert.DoesNotContain("trigger", Game.After(second, "wait 1", 3));
        Assert.Contains("bulletsLeft = 22", Game.After(second, "get WeaponScript.bulletsLeft weapon4", 3));
    }

    [Fact]
    public void TheThirdPersonBodyFiresFlashesAndHoldsTheWeaponsPose()
    {
        // Reads the third-person muzzle flash 0.2 seconds and then 0.3 seconds after a fire call.
        string flash = "wait 0.2\nget MuzzleFlash_ctrl.MuzzleFlash_rend.enabled tp_gun\nwait 0.1\nget MuzzleFlash_ctrl.MuzzleFlash_rend.enabled tp_gun\n";
        // Fires the third-person body with codes 2 and 1, then again while a grenade throw and a
        // knife hit play, and reads the hands pose for gun 0, gun 2 and gun 5.
        string output = Battle("get CharacterAnimation.animationForHands\ncall CharacterAnimation.handle_fire 2\n" + flash
            + "call CharacterAnimation.handle_fire 1\nwait 0.3\ncall Animator.CrossFade my_handbomb_throw 0.1\ncall CharacterAnimation.handle_fire 1\n" + flash
            + "call Animator.CrossFade my_knife_hit 0.1\ncall CharacterAnimation.handle_fire 2\nwait 0.1\n"
            + "click SelectGun.switchGun selectGun2\nwait 0.6\nget CharacterAnimation.animationForHands\n"
            + "click SelectGun.switchGun selectGun5\nwait 0.6\nget CharacterAnimation.animationForHands");
        Assert.Contains("animationForHands = gunIdle", output);
        Assert.Contains("Animator thirdPersonBody: trigger fire_2_trigger", Game.After(output, "call CharacterAnimation.handle_fire 2"));
        Assert.Contains("enabled = True", Game.After(output, "get MuzzleFlash_ctrl.MuzzleFlash_rend.enabled tp_gun"));
        // The flash is on at 0.2 seconds and already off by 0.3.
        Assert.Contains("enabled = False", Game.After(output, "get MuzzleFlash_ctrl.MuzzleFlash_rend.enabled tp_gun", 2));
        Assert.Contains("trigger fire_1_trigger", Game.After(output, "call CharacterAnimation.handle_fire 1"));
        // While my_handbomb_throw plays, handle_fire 1 prints nothing and leaves the flash off;
        // while my_knife_hit plays, handle_fire 2 prints nothing either.
        Assert.Equal("", Game.After(output, "call CharacterAnimation.handle_fire 1", 2));
        Assert.Contains("enabled = False", Game.After(output, "get MuzzleFlash_ctrl.MuzzleFlash_rend.enabled tp_gun", 3));
        Assert.Equal("", Game.After(output, "call CharacterAnimation.handle_fire 2", 2));
        // Gun 2 gives the pistol pose and gun 5 the knife pose.
        Assert.Contains("animationForHands = pistolIdle", output);
        Assert.Contains("animationForHands = knifeIdle", output);
    }

    [Fact]
    public void ChoosingAWeaponSavesItAndTheWeaponButtonsTakeIt()
    {
        string folder = Game.NewFolder();
        // Opens the main weapon chooser, pages forward twice, picks wep_choose_10, enters a
        // battle, then uses the chooser for the assistant weapon and picks wep_choose_04.
        string output = Game.RunIn(folder, Game.Login + "click Panel_SelectRole_ctrl.btn_into__main_wp_New\nwait 0.6\nshow\n"
            + "get choose_Wep_frame.all_locked_sign\nget choose_Wep_frame.all_weps_mask\nget choose_Wep_frame.all_useing_sign\n"
            + "get choose_Wep_frame.total_itween_obj.transform.localScale\nget choose_Wep_frame.all_Pages\nclick choose_Wep_frame.btn_next_page\n"
            + "get choose_Wep_frame.all_Pages\nclick choose_Wep_frame.btn_next_page\nget choose_Wep_frame.all_Pages\n"
            + "click choose_Wep_frame.choose_me wep_choose_10\nget choose_Wep_frame.gameObject\n" + Map + "get Panel_battleBtn_02.btn_main_wp.gunID\n"
            + "get WeaponManager.cur_gun\nclick Panel_battleBtn_02.btn_into__assitant_wp\nshow\n"
            + "click choose_Wep_frame.choose_me wep_choose_04\nget Panel_battleBtn_02.btn_assitant_wp.gunID");
        Assert.Contains("label topic_label: 主武器选择", Game.After(output, "show"));
        Assert.Contains("[10] all_locked_sign10 (inactive)", output);
        Assert.Contains("[10] all_weps_mask10 (inactive)", output);
        // The in-use mark starts on slot 1 before anything is chosen.
        Assert.Contains("[1] all_useing_sign1 (active)\n  [2] all_useing_sign2 (inactive)", output);
        Assert.Contains("localScale = (1.143, 1.453, 1.143)", output);
        // There are two pages: next goes from page 1 to page 2, and next again wraps back to page
        // 1.
        Assert.Contains("[1] all_Pages1 (active)\n  [2] all_Pages2 (inactive)", Game.After(output, "get choose_Wep_frame.all_Pages"));
        Assert.Contains("[1] all_Pages1 (inactive)\n  [2] all_Pages2 (active)", Game.After(output, "get choose_Wep_frame.all_Pages", 2));
        Assert.Contains("[1] all_Pages1 (active)\n  [2] all_Pages2 (inactive)", Game.After(output, "get choose_Wep_frame.all_Pages", 3));
        Assert.Contains("choose_Wep_frame (inactive)", output);
        // Chooser slot 10 becomes gun 17 in battle, while slot 4 becomes gun 4 on the assistant
        // button.
        Assert.Contains("btn_main_wp.gunID = 17", output);
        Assert.Contains("cur_gun = weapon17 (active)", output);
        Assert.Contains("label topic_label: 副武器选择", Game.After(output, "show", 2));
        Assert.Contains("btn_assitant_wp.gunID = 4", output);
        // The saved preferences are lines of a key, a tab and a value in PlayerPrefs.txt inside
        // the run's folder.
        string prefs = System.IO.File.ReadAllText(System.IO.Path.Combine(folder, "PlayerPrefs.txt"));
        Assert.Contains("tester_Main_wp_index\t10", prefs);
        Assert.Contains("tester_Assitant_wp_index\t4", prefs);
        Assert.Contains("has_tutorial_finger\t1", prefs);
    }

    /// <summary>
    /// Each case gives the move stick's x and y and the code it must send: a stick about 11 degrees
    /// off an axis, such as (0.2, 1) or (1, -0.2), counts as the straight direction, and the 45
    /// degree pushes give the diagonal codes.
    /// </summary>
    [Theory]
    [InlineData("0.2 1", 1)]
    [InlineData("1 -0.2", 4)]
    [InlineData("-0.5 0.5", 5)]
    [InlineData("0.5 0.5", 6)]
    [InlineData("0.5 -0.5", 8)]
    public void AStickWithin15DegreesOfAnAxisSendsTheStraightCode(string stick, int code)
    {
        string output = Battle("stick move_Joystick " + stick + "\nwait 0.5\nrelease move_Joystick");
        // Only codes sent during the half-second hold are read, taken after the second "wait 0.5"
        // in the output.
        MatchCollection codes = Regex.Matches(Game.After(output, "wait 0.5", 2), "walk_cg = ([0-9]+)");
        // At least two codes must be seen, so the test cannot pass on an empty hold, and every one
        // of them must equal the expected code.
        Assert.True(codes.Count >= 2);
        foreach (Match m in codes) Assert.Equal(code.ToString(), m.Groups[1].Value);
    }
}
