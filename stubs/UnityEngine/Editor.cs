// Stand-in for the Unity editor, not the editor: the inspector is drawn as text, one line for
// each BeginHorizontal…EndHorizontal, with its controls numbered in drawing order. A host sets a
// control with Engine.SetControl and draws with Engine.Draw.
using System;
using System.Text;
using UnityEditor;

namespace UnityEngine
{
    public static partial class Engine
    {
        static readonly StringBuilder line = new StringBuilder();
        static int control;
        static int controlToSet = -1;
        static string valueToSet;

        public static void SetControl(int number, string value)
        {
            controlToSet = number;
            valueToSet = value;
        }

        public static void Draw(Editor editor)
        {
            control = 0;
            GUI.changed = false;
            GUIUtility.turned = 0;
            try
            {
                editor.OnInspectorGUI();
            }
            catch (Exception e)
            {
                line.Clear();
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
            if (controlToSet >= 0)
                Console.WriteLine("unknown control " + controlToSet);
            controlToSet = -1;
        }

        internal static void Show(string item)
        {
            line.Append(line.Length == 0 ? "" : " | ").Append(item);
        }

        internal static void EndLine()
        {
            Console.WriteLine(line);
            line.Clear();
        }

        /// <summary>
        /// Numbers the next control; true, with the value, when the host set that control.
        /// </summary>
        internal static bool Picked(out int number, out string value)
        {
            number = control++;
            value = valueToSet;
            if (number != controlToSet)
                return false;
            controlToSet = -1;
            return true;
        }
    }

    public sealed class GUILayoutOption
    {
    }

    public static class GUILayout
    {
        /// <summary>
        /// Width and Height give null in this stub and ignore the size, unlike Unity, which returns
        /// a layout option.
        /// </summary>
        public static GUILayoutOption Width(float width) { return null; }
        public static GUILayoutOption Height(float height) { return null; }

        public static void Label(Texture2D image, params GUILayoutOption[] options)
        {
            Engine.Show((image == null ? "None" : image.name) + "@" + GUIUtility.turned);
        }

        public static void Label(string text, params GUILayoutOption[] options)
        {
            Engine.Show(text);
        }
    }

    public static class GUI
    {
        public static bool changed;
    }

    public static class GUIUtility
    {
        internal static float turned;

        /// <summary>
        /// This only adds up the angle for the text output, while Unity rotates the GUI matrix
        /// about the pivot.
        /// </summary>
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
        {
            turned += angle;
        }
    }
}

namespace UnityEditor
{
    using System.Collections.Generic;
    using UnityEngine;
    using Object = UnityEngine.Object;

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CustomEditor : Attribute
    {
        public CustomEditor(Type inspectedType) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CanEditMultipleObjects : Attribute
    {
    }

    public sealed class SerializedObject
    {
        public void Update() { }
        /// <summary>
        /// This always gives false and writes nothing, while Unity applies pending property changes
        /// and returns true when there were any.
        /// </summary>
        public bool ApplyModifiedProperties() { return false; }
    }

    public class Editor : ScriptableObject
    {
        public Object target;
        public readonly SerializedObject serializedObject = new SerializedObject();

        public virtual void OnInspectorGUI() { }
        public void Repaint() { }
    }

    public static class EditorGUILayout
    {
        public static void BeginHorizontal(params GUILayoutOption[] options) { }

        public static void EndHorizontal()
        {
            Engine.EndLine();
        }

        public static Object ObjectField(Object obj, Type objType, bool allowSceneObjects, params GUILayoutOption[] options)
        {
            if (Engine.Picked(out int number, out string value))
            {
                Object picked = Engine.assets.Find(a => a.name == value && objType.IsInstanceOfType(a));
                if (picked == null && value != "None")
                    Console.WriteLine("unknown asset " + value);
                else
                {
                    obj = picked;
                    GUI.changed = true;
                }
            }
            Engine.Show(number + ": " + (obj == null ? "None" : obj.name));
            return obj;
        }

        public static Enum EnumPopup(Enum selected, params GUILayoutOption[] options)
        {
            if (Engine.Picked(out int number, out string value))
            {
                if (Enum.IsDefined(selected.GetType(), value))
                {
                    selected = (Enum)Enum.Parse(selected.GetType(), value);
                    GUI.changed = true;
                }
                else
                    Console.WriteLine("unknown value " + value);
            }
            Engine.Show(number + ": " + selected);
            return selected;
        }
    }

    public static class Undo
    {
        public static void RecordObject(Object objectToUndo, string name) { }
    }

    public static class EditorUtility
    {
        public static void SetDirty(Object target)
        {
            if (!AssetDatabase.dirty.Contains(target))
                AssetDatabase.dirty.Add(target);
        }
    }

    public static class AssetDatabase
    {
        internal static readonly List<Object> dirty = new List<Object>();

        public static void SaveAssets()
        {
            if (dirty.Count > 0)
                Console.WriteLine("Saved " + string.Join(", ", dirty.ConvertAll(o => o.name)));
            dirty.Clear();
        }

        public static void Refresh() { }
    }

    public static class AssetPreview
    {
        public static Texture2D GetAssetPreview(Object asset)
        {
            return new Texture2D { name = asset.name };
        }
    }
}
