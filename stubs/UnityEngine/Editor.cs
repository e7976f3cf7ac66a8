// Stand-in for the Unity editor, not the editor: the inspector's layout and asset calls that the
// custom inspector makes.
using System;

namespace UnityEngine
{
    public sealed class GUILayoutOption
    {
    }

    public static class GUILayout
    {
        public static GUILayoutOption Width(float width) { return null; }
        public static GUILayoutOption Height(float height) { return null; }
        public static void Label(Texture2D image, params GUILayoutOption[] options) { }
        public static void Label(string text, params GUILayoutOption[] options) { }
    }

    public static class GUI
    {
        public static bool changed;
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
    }
}

namespace UnityEditor
{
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
        public static void EndHorizontal() { }
        public static Object ObjectField(Object obj, Type objType, bool allowSceneObjects, params GUILayoutOption[] options) { return obj; }
        public static Enum EnumPopup(Enum selected, params GUILayoutOption[] options) { return selected; }
    }

    public static class Undo
    {
        public static void RecordObject(Object objectToUndo, string name) { }
    }

    public static class EditorUtility
    {
        public static void SetDirty(Object target) { }
    }

    public static class AssetDatabase
    {
        public static void SaveAssets() { }
        public static void Refresh() { }
    }

    public static class AssetPreview
    {
        public static Texture2D GetAssetPreview(Object asset) { return null; }
    }
}
