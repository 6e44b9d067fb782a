// Stand-in for the Unity player: builds a scene from src/SceneSettings.json, as the scene files
// would. One GameObject per component class, the inspector values, the widgets and the references.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class SceneLoader
{
    private static readonly Assembly scripts = typeof(WorldMapGenerator).Assembly;
    private static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions
    {
        IncludeFields = true,
        Converters = { new JsonStringEnumConverter(), new HexColorConverter() }
    };

    private static JsonElement scene;
    private static Dictionary<string, Component> components;
    private static Dictionary<string, object> wired;

    public static string SceneName { get; private set; }

    /// <summary>The widgets of the scene, by "Owner.field".</summary>
    public static Dictionary<string, Selectable> Widgets { get; private set; }
    public static Dictionary<string, Text> Texts { get; private set; }
    /// <summary>The GameObject of the component whose field holds each widget.</summary>
    public static Dictionary<Component, GameObject> Owners { get; private set; }

    public static T Find<T>() where T : Component
    {
        return (T)components[typeof(T).Name];
    }

    public static void Load(string sceneName)
    {
        PlayerLoop.UnloadScene();
        string path = Path.Combine(AppContext.BaseDirectory, "SceneSettings.json");
        scene = JsonDocument.Parse(File.ReadAllText(path)).RootElement.GetProperty(sceneName);
        SceneName = sceneName;
        components = new Dictionary<string, Component>();
        wired = new Dictionary<string, object>();
        Widgets = new Dictionary<string, Selectable>();
        Texts = new Dictionary<string, Text>();
        Owners = new Dictionary<Component, GameObject>();

        // Every scene gets a main camera at z -10 and an event system here, while in Unity they
        // exist only when the scene holds them.
        GameObject cameraObject = new GameObject("Main Camera") { tag = "MainCamera" };
        cameraObject.AddComponent<Camera>();
        cameraObject.transform.position = new Vector3(0, 0, -10);
        new GameObject("EventSystem").AddComponent<EventSystem>();

        foreach (JsonElement className in scene.GetProperty("components").EnumerateArray())
        {
            Type type = scripts.GetType(className.GetString());
            // Each listed class gets a GameObject of its own, named after the class, while a Unity
            // scene may put several components on one GameObject.
            components[type.Name] = new GameObject(type.Name).AddComponent(type);
        }
        foreach (Component component in components.Values.ToList())
        {
            foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (field.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(field.FieldType))
                    field.SetValue(component, Resolve(component.GetType().Name + "." + field.Name));
            }
        }
        if (scene.TryGetProperty("values", out JsonElement values))
        {
            foreach (JsonProperty value in values.EnumerateObject())
                SetValue(value.Name, value.Value);
        }
        if (scene.TryGetProperty("parents", out JsonElement parents))
        {
            foreach (JsonProperty parent in parents.EnumerateObject())
                ((Component)Resolve(parent.Name)).transform.SetParent(((GameObject)Resolve(parent.Value.GetString())).transform, true);
        }
        if (scene.TryGetProperty("buttons", out JsonElement buttons))
        {
            foreach (JsonProperty button in buttons.EnumerateObject())
            {
                string[] call = button.Value.GetString().Split('.');
                Component target = components[call[0]];
                MethodInfo method = target.GetType().GetMethod(call[1]);
                Button widget = (Button)Resolve(button.Name, typeof(Button));
                // Listeners are plain calls with no argument, made by reflection, while Unity's
                // listeners set in the inspector can also pass one argument.
                widget.onClick.AddListener(() => method.Invoke(target, null));
            }
        }
        if (scene.TryGetProperty("inactive", out JsonElement inactive))
        {
            foreach (JsonElement name in inactive.EnumerateArray())
                AsGameObject(Resolve(name.GetString())).SetActive(false);
        }
    }

    /// <summary>
    /// What "Owner.field" refers to: the settings' reference, else the scene's one instance of a
    /// component class, else for a GameObject the GameObject of the component that another field
    /// of the same name refers to, or one GameObject shared by every field of that name, else a
    /// widget of its own on its own GameObject. A bare name is a component class or a GameObject.
    /// </summary>
    private static object Resolve(string name, Type widgetType = null)
    {
        if (wired.TryGetValue(name, out object known))
            return known;
        object result;
        string[] parts = name.Split('.');
        if (parts.Length == 1)
        {
            result = components.TryGetValue(name, out Component component) ? component : new GameObject(name);
            wired[name] = result;
            return result;
        }
        Component owner = components[parts[0]];
        FieldInfo field = owner.GetType().GetField(parts[1]);
        Type type = field?.FieldType ?? widgetType;
        if (scene.TryGetProperty("references", out JsonElement references) && references.TryGetProperty(name, out JsonElement reference))
        {
            result = Resolve(reference.GetString());
            if (type == typeof(GameObject))
                result = AsGameObject(result);
        }
        else if (components.TryGetValue(type.Name, out Component instance))
        {
            result = instance;
        }
        else if (type == typeof(GameObject))
        {
            string namesake = components.Values.SelectMany(c => c.GetType().GetFields().Where(f => f.Name == parts[1] && typeof(Component).IsAssignableFrom(f.FieldType))
                .Select(f => c.GetType().Name + "." + f.Name)).FirstOrDefault();
            result = namesake != null ? AsGameObject(Resolve(namesake)) : Resolve(parts[1]);
        }
        else
        {
            // A field that no setting or component fills gets a new widget on its own GameObject,
            // while Unity leaves an unassigned field null.
            Component widget = new GameObject(name).AddComponent(type);
            if (widget is Selectable selectable)
                Widgets[name] = selectable;
            if (widget is Text text)
                Texts[name] = text;
            Owners[widget] = owner.gameObject;
            result = widget;
        }
        wired[name] = result;
        return result;
    }

    private static GameObject AsGameObject(object obj)
    {
        return obj as GameObject ?? ((Component)obj).gameObject;
    }

    /// <summary>"Owner.field" sets a field of a component; "Owner.field.property" a widget's property.</summary>
    private static void SetValue(string name, JsonElement value)
    {
        string[] parts = name.Split('.');
        object target = parts.Length == 2 ? components[parts[0]] : Resolve(parts[0] + "." + parts[1]);
        MemberInfo member = (MemberInfo)target.GetType().GetField(parts[parts.Length - 1]) ?? target.GetType().GetProperty(parts[parts.Length - 1]);
        if (member is FieldInfo field)
            field.SetValue(target, value.Deserialize(field.FieldType, jsonOptions));
        else
        {
            PropertyInfo property = (PropertyInfo)member;
            property.SetValue(target, value.Deserialize(property.PropertyType, jsonOptions));
        }
    }
}

/// <summary>A colour written as "#RRGGBB".</summary>
public class HexColorConverter : JsonConverter<Color>
{
    public override Color Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        int rgb = Convert.ToInt32(reader.GetString().Substring(1), 16);
        return new Color32((byte)(rgb >> 16), (byte)(rgb >> 8), (byte)rgb, 255);
    }

    public override void Write(Utf8JsonWriter writer, Color value, JsonSerializerOptions options)
    {
        throw new NotSupportedException();
    }
}
