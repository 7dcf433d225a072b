// The host's part of the Unity engine: builds one component's scene as its Unity scene would, runs
// its frames and hands it the player's input.
using System.Globalization;
using System.Reflection;
using System.Text;
using Doozy.Engine.UI;
using Kino;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Scene
{
    public const float FrameTime = 0.02f;
    /// <summary>Objects that a level only ever shows: the scene opens with them hidden.</summary>
    static readonly string[] shownLater = { "hintText", "BrightnessActivator", "newSection", "contrastActivator", "enablePhase2", "applyPhase2", "enablePhase3", "applyPhase3", "draggableHeart", "heartDragger", "slot", "bossInsult" };
    /// <summary>What the scene puts on the object of that field beside the field's own type.</summary>
    static readonly Dictionary<string, Type[]> parts = new Dictionary<string, Type[]>
    {
        ["applyActivator"] = new[] { typeof(CanvasGroup), typeof(UIToggle) },
        ["rightButton"] = new[] { typeof(UIButton), typeof(ButtonContrastBehaviour) },
        ["applyPhase2"] = new[] { typeof(TextMeshProUGUI), typeof(Rigidbody2D), typeof(SectionActivator) },
        ["applyPhase3"] = new[] { typeof(Rigidbody2D) },
        ["handle"] = new[] { typeof(Image) },
        ["draggerJoint"] = new[] { typeof(UIElementDragger) },
    };

    public readonly MonoBehaviour component;
    public readonly WorldManager world;
    public readonly Slider brightness, contrast;
    public readonly GameObject apply;
    readonly Camera camera;
    readonly Type type;
    int heard;

    /// <summary>Loads the scene of the component of that name and runs its first frame.</summary>
    public Scene(string name)
    {
        type = typeof(Section).Assembly.GetType(name);
        if (type == null || type.IsAbstract || !type.IsSubclassOf(typeof(MonoBehaviour)))
        {
            throw new ArgumentException($"no scene named '{name}'");
        }
        Host.Reset();
        GameObject mainCamera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera = mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<AudioSource>();
        mainCamera.AddComponent<AnalogGlitch>().enabled = false;
        world = new GameObject("WorldManager").AddComponent<WorldManager>();
        world.brightnessSlider = brightness = NewSlider("brightness");
        world.contrastSlider = contrast = NewSlider("contrast");
        apply = new GameObject("applyButton");
        foreach (Type part in new[] { typeof(UIButton), typeof(CanvasGroup), typeof(BoxCollider2D), typeof(Image), typeof(ApplyBehaviour) })
        {
            apply.AddComponent(part);
        }
        UIButton button = apply.GetComponent<UIButton>();
        button.OnClick.OnTrigger.Event.AddListener(apply.GetComponent<ApplyBehaviour>().Click);
        apply.GetComponent<ApplyBehaviour>().isInteractable = name != "SectionManager1_1_2" && name != "SectionManager1_1_3";
        component = (MonoBehaviour)new GameObject(name).AddComponent(type);
        if (component is ColorLerp)
        {
            component.gameObject.AddComponent<Image>();
        }
        if (component is SectionManager1_2_Boss boss)
        {
            button.OnClick.OnTrigger.Event.AddListener(boss.CheckPhase);
        }
        foreach (FieldInfo field in Fields())
        {
            if (Fill(field) is object value)
            {
                field.SetValue(component, value);
            }
        }
        Host.Frame(FrameTime);
    }

    /// <summary>The component's public fields that the game declares.</summary>
    IEnumerable<FieldInfo> Fields()
    {
        return type.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.DeclaringType.Assembly == type.Assembly);
    }

    static Slider NewSlider(string name)
    {
        Slider slider = new GameObject(name).AddComponent<Slider>();
        slider.value = 0.5f;
        return slider;
    }

    object Fill(FieldInfo field)
    {
        Type t = field.FieldType;
        if (field.Name == "applyButton")
        {
            return apply;
        }
        if (field.Name == "brightnessObj")
        {
            brightness.gameObject.AddComponent<Animator>();
            return brightness.gameObject;
        }
        if (t == typeof(Slider))
        {
            return field.Name.ToLowerInvariant().Contains("contrast") ? contrast : brightness;
        }
        if (!t.IsSubclassOf(typeof(UnityEngine.Object)))
        {
            return null;
        }
        if (t != typeof(GameObject) && !t.IsSubclassOf(typeof(Component)))
        {
            UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(t);
            asset.name = field.Name;
            return asset;
        }
        GameObject o = new GameObject(field.Name);
        o.SetActive(!shownLater.Contains(field.Name));
        foreach (Type part in parts.GetValueOrDefault(field.Name, Type.EmptyTypes))
        {
            o.AddComponent(part);
        }
        object value = t == typeof(GameObject) ? o : t == typeof(Transform) ? o.transform : o.AddComponent(t);
        if (o.GetComponent<SectionActivator>() is SectionActivator activator)
        {
            activator.section = component as Section;
        }
        if (o.GetComponent<ButtonContrastBehaviour>() is ButtonContrastBehaviour contrastButton)
        {
            contrastButton.contrastSlider = contrast;
            o.GetComponent<UIButton>().OnClick.OnTrigger.Event.AddListener(contrastButton.Click);
        }
        if (component is SectionManager1_1_5 level && o.GetComponent<UIToggle>() is UIToggle toggle)
        {
            toggle.onValueChanged.AddListener(_ => level.ApplyActivatorToggle());
        }
        return value;
    }

    /// <summary>Runs one line of the player's input and lets one frame pass; returns an error, or null.</summary>
    public string Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words[0])
            {
                case "brightness":
                case "contrast":
                    Slider slider = words[0] == "brightness" ? brightness : contrast;
                    if (!slider.gameObject.activeInHierarchy || !slider.interactable)
                    {
                        return $"the {words[0]} slider can't be moved now";
                    }
                    slider.value = Number(words[1]);
                    break;
                case "apply":
                    apply.GetComponent<UIButton>().Click();
                    break;
                case "click":
                    GameObject clicked = ObjectOf(type.GetField(words[1])?.GetValue(component));
                    if (clicked == null || !clicked.activeInHierarchy)
                    {
                        return $"no shown object '{words[1]}' to click";
                    }
                    if (clicked.GetComponent<Toggle>() is Toggle toggle)
                    {
                        if (!toggle.interactable)
                        {
                            return $"'{words[1]}' is not interactable";
                        }
                        toggle.isOn = !toggle.isOn;
                    }
                    else if (clicked.GetComponent<UIButton>() is UIButton button)
                    {
                        button.Click();
                    }
                    else
                    {
                        return $"'{words[1]}' is not a button or toggle";
                    }
                    break;
                case "call":
                    MethodInfo method = type.GetMethods().FirstOrDefault(m => m.Name == words[1] && !m.IsGenericMethod && m.GetParameters().Length == words.Length - 2);
                    if (method == null || words.Length > 3)
                    {
                        return $"no public method '{words[1]}' taking {words.Length - 2} number(s)";
                    }
                    object[] arguments = method.GetParameters().Select(p => Convert.ChangeType(Number(words[2]), p.ParameterType)).ToArray();
                    method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null);
                    break;
                case "set":
                    float v = Number(words[2]);
                    if (type.GetField(words[1]) is FieldInfo field && field.FieldType == typeof(float))
                    {
                        field.SetValue(component, v);
                    }
                    else if (type.GetProperty(words[1]) is PropertyInfo property && property.PropertyType == typeof(float))
                    {
                        property.SetValue(component, v);
                    }
                    else
                    {
                        return $"no public float '{words[1]}'";
                    }
                    break;
                case "collide":
                    GameObject other = new GameObject(words[1]) { tag = words[1] };
                    Host.Send("OnCollisionEnter2D", new Collision2D { collider = other.AddComponent<BoxCollider2D>() });
                    break;
                case "wait":
                    for (int frames = (int)Math.Round(Number(words[1]) / FrameTime); frames > 0; frames--)
                    {
                        Host.Frame(FrameTime);
                    }
                    break;
                default:
                    return $"unknown command '{words[0]}'";
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
        {
            return $"bad command '{line}'";
        }
        Host.Frame(FrameTime);
        return null;
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>What a player would see and hear now; what was heard is told once.</summary>
    public string State()
    {
        StringBuilder s = new StringBuilder();
        s.AppendLine("heard: " + string.Join(", ", Host.Log.Skip(heard)));
        heard = Host.Log.Count;
        s.AppendLine($"brightness {world.Brightness:0.00} (slider {Describe(brightness)}), contrast {world.Contrast:0.00} (slider {Describe(contrast)})");
        s.AppendLine($"{type.Name}: {Describe(component)}");
        UIButton button = apply.GetComponent<UIButton>();
        s.AppendLine($"apply: {(apply.GetComponent<ApplyBehaviour>().isInteractable ? "unlocked" : "locked")}, button {(button.Interactable ? "interactable" : "not interactable")}, alpha {apply.GetComponent<CanvasGroup>().alpha:0.00}, loop {(button.NormalLoopAnimation.IsPlaying ? "playing" : "stopped")}, rotation {apply.transform.eulerAngles}");
        foreach (FieldInfo field in Fields())
        {
            s.AppendLine($"  {field.Name}: {Describe(field.GetValue(component))}");
        }
        if (component.GetComponent<Image>() is Image own)
        {
            s.AppendLine("colour " + Rgb(own.color));
        }
        s.Append($"camera {Rgb(camera.backgroundColor)}, glitch {(camera.GetComponent<AnalogGlitch>().enabled ? "on" : "off")}, rotation {camera.transform.eulerAngles}");
        return s.ToString();
    }

    static string Describe(object value)
    {
        GameObject o = ObjectOf(value);
        string shown = o == null ? "" : (o.activeSelf ? "shown" : "hidden") + (o.GetComponent<Toggle>() is Toggle toggle ? (toggle.isOn ? ", on" : ", off") : "");
        return value switch
        {
            Slider slider => $"{slider.value:0.00}, {shown}{(slider.interactable ? "" : ", not interactable")}",
            Image image => $"alpha {image.color.a:0.00}, {(image.raycastTarget ? "catches clicks" : "lets clicks through")}, {shown}",
            TextMeshProUGUI text => $"\"{text.text}\", alpha {text.alpha:0.00}, {shown}",
            Transform t => $"scale {t.localScale}, position {t.position}, rotation {t.eulerAngles}",
            UIButton b => $"{(b.Interactable ? "interactable" : "not interactable")}, {shown}",
            float f => f.ToString("0.00"),
            UnityEngine.Object asset when shown == "" => asset.name,
            _ => shown == "" ? value?.ToString() : shown,
        };
    }

    /// <summary>The object that a field's value is or sits on, or null.</summary>
    static GameObject ObjectOf(object value)
    {
        return value as GameObject ?? (value as Component)?.gameObject;
    }

    static string Rgb(Color c)
    {
        return $"({c.r * 255:0},{c.g * 255:0},{c.b * 255:0},{c.a * 255:0})";
    }
}
