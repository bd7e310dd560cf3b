/*
 * String helpers for line-based text: splitting into non-blank lines and removing one trailing
 * semicolon, plus a shared System.Random.
 */
using System.Collections.Generic;

public class Tools {

	public static System.Random rnd = new System.Random();

	//按行分割，去掉空行
	public static string[] splitStrByLine(string text)
	{
		List<string> lines = new List<string>();
		// CRLF becomes LF first, so "a\r\n\r\nb" gives "a" and "b". Lines made only of spaces are
		// dropped, and kept lines are not trimmed.
		string[] tmpStr = text.Replace("\r\n", "\n").Split('\n');
		for (int i = 0; i < tmpStr.Length; i++)
		{
			if (tmpStr[i].Trim().Length > 0)
			{
				lines.Add(tmpStr[i]);
			}
		}
		return lines.ToArray();
	}

	//取得行尾 ; 之前的值
	public static string getLineValue(string line)
	{
		// Only one semicolon is removed, so "x;;" gives "x;".
		if (line.EndsWith(";"))
		{
			return line.Substring(0, line.Length - 1);
		}
		return line;
	}
}
