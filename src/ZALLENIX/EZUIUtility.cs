/*
 * Finds and toggles root-level UI panels by name. Showing a panel enables the renderers and
 * colliders in its whole hierarchy and moves it to GameDefines.ShowPanelPos. Hiding disables them
 * and moves the panel to HidePanelPos. IsShow only compares the panel's position with the show
 * position. The remaining members are lookup helpers that build slash paths for GameObject.Find,
 * plus two formatters for colored text.
 */
using UnityEngine;

namespace ZALLENIX
{
    public class EZUIUtility
    {

        #region 显示、隐藏窗体
        //显示窗体
        public static void ShowPanel(string name)
        {
            // The panel is looked up twice, and a missing panel gives null, so the call throws.
            ToggleVisibility(FindPanelObject(name).transform, true);
            FindPanelObject(name).transform.localPosition = GameDefines.ShowPanelPos;
        }
        //隐藏窗体
        public static void HidePanel(string name)
        {
            ToggleVisibility(FindPanelObject(name).transform, false);
            FindPanelObject(name).transform.localPosition = GameDefines.HidePanelPos;
        }
        //检查窗体是否是显示状态
        public static bool IsShow(string name)
        {
            // This depends on the position alone, so a panel moved anywhere else reads as hidden.
            return FindPanelObject(name).transform.localPosition == GameDefines.ShowPanelPos;
        }
        #endregion

        #region 对象查找方法
        /// <summary>
        /// 通过窗体名称，拿到窗体对象
        /// </summary>
        /// <param name="panel_name"></param>
        /// <returns></returns>
        public static UIPanel FindPanel(string panel_name)
        {
            UIPanel panel = (UIPanel)GameObject.Find(panel_name).GetComponent(typeof(UIPanel));
            return panel;
        }

        /// <summary>
        /// 查找指定窗体中的指定控件对象
        /// </summary>
        /// <param name="panel_name"></param>
        /// <param name="control_name"></param>
        /// <returns></returns>
        public static GameObject FindControlObject(string panel_name, string control_name)
        {
            // A leading slash limits the search to root objects, so panel "Main" and control "Ok"
            // give "/Main/Ok".
            return GameObject.Find("/" + panel_name + "/" + control_name);
        }


        /// <summary>
        /// 在窗体中查找按钮
        /// </summary>
        /// <param name="panel_name">窗体名称</param>
        /// <param name="control_name">控件名称</param>
        public static UIButton FindButton(string panel_name, string control_name)
        {
            GameObject buttonObject = FindControlObject(panel_name, control_name);
            if (buttonObject != null)
            {
                // Returns null when the control is missing or has no UIButton.
                return (UIButton)buttonObject.GetComponent(typeof(UIButton));
            }
            return null;
        }

        /// <summary>
        /// 通过窗体名称查找窗体的游戏对象
        /// </summary>
        /// <param name="panel_name">窗体名称</param>
        public static GameObject FindPanelObject(string panel_name)
        {
            return GameObject.Find("/" + panel_name);
        }

        public static void SetControlText(string panel_name, string control_name, string content)
        {
            FindTextMeshComponent(FindPanelObject(panel_name), control_name).text = content;
        }

        /// <summary>
        /// 2D & 3D Mesh
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="state"></param>
        public static void ToggleVisibility(Transform obj, bool state)
        {
            if (obj.renderer != null)
            {
                obj.renderer.enabled = state;
            }

            if (obj.collider != null)
            {
                obj.collider.enabled = state;
            }

            for (int i = 0; i < obj.GetChildCount(); i++)
            {
                ToggleVisibility(obj.GetChild(i), state);
            }
        }

        public static void DeleteGameObjectAllChildren(Transform obj)
        {
            // DestroyImmediate removes the child at once, so childCount falls on each pass and
            // index 0 always holds the next child.
            while (obj.childCount > 0)
            {
                GameObject child = obj.GetChild(0).gameObject;
                Object.DestroyImmediate(child);
            }
        }

        public static TextMesh FindTextMeshComponent(GameObject obj, string control_name)
        {
            // Throws if no such child exists, since the result is used without a check.
            GameObject child = obj.transform.FindChild(control_name).gameObject;
            return (TextMesh)child.GetComponent(typeof(TextMesh));
        }

        #endregion

        #region 贴图文字设置


        /// <summary>
        /// 获取Font贴图由字符串格式化而来的富文本
        /// </summary>
        /// <param name="str">纯文本</param>
        /// <param name="color">ex [fda]</param>
        /// <returns></returns>
        public static string FormatSpriteText(string str, string color)
        {
            // The color is wrapped in brackets and no closing tag is added, so "Hi" with "fda"
            // gives "[fda]Hi".
            return "["+color+"]"+str;
        }

        public static string FormatTextMeshContent(string str, string color)
        {
            // Gives rich-text markup with the color in double quotes, such as
            // <color="red">Hi</color>.
            return "<color=\"" + color + "\">" + str + "</color>";
        }
        #endregion
    }
}
