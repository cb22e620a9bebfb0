/*
 * Shared constants: the positions panels are moved to when shown or hidden, the layer numbers, and
 * six 64-pixel icon cells laid out as three columns by two rows.
 */
using UnityEngine;

public class GameDefines
{
    /// <summary>
    /// 查看窗口显示的位置
    /// </summary>
    public static Vector3 ShowPanelPos = new Vector3(0, 0, 10);

    /// <summary>
    /// 查看窗口消失的位置
    /// </summary>
    public static Vector3 HidePanelPos = new Vector3(3000, 0, 10);

    public enum LayerID
    {
        /// <summary>
        /// 界面层
        /// </summary>
        EZGui = 8,

        Car = 9,

        Scene = 10,

        FangDing01 = 11
    }

	
	
	/// <summary>
	/// Index i gives a cell's x and y pixel offsets, so index 4 is at (64, 64).
	/// </summary>
	public static int[] MatchInfoPointIconX = { 0, 64, 128, 0, 64, 128 };

    public static int[] MatchInfoPointIconY = { 0, 0, 0, 64, 64, 64 };

    public static int MatchInfoPointIconW = 64;

    public static int MatchInfoPointIconH = 64;

    public static string OrangeColor = "[#fd6a16]";

    public static string BlueColor = "[#a6f2f5]";
	
}
