// The game's two scenes, built by the host as Unity would load them: the first level, whose
// loading script asks for "project", and "project" with the camera, backgrounds, HUD and, out of
// play, the prefabs that select instantiates. Art and sound are blank named placeholders.
using UnityEngine;

public static class Levels
{
    public static void Register()
    {
        // Each builder is kept by name; Player.Load clears everything in play and then calls it,
        // so objects made here form the new scene.
        Player.Register("loading", () => Make("loading", null).AddComponent<loading>());
        Player.Register("project", Project);
    }

    static void Project()
    {
        // Tagging the camera "MainCamera" is what lets Camera.main find it. At z = -10 it looks
        // along +z, so rays from it reach the buttons at z = 0.
        var camera = Make("Main Camera", null);
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        var menu = camera.AddComponent<select>();
        menu.background_menu = Background("background_menu");
        menu.background_choose_1 = Background("background_choose_1");
        menu.background_choose_2 = Background("background_choose_2");
        menu.background_ak47 = Background("background_ak47");
        // Each HUD object also gets a GUIText, so the guiText property of its script's object
        // returns one.
        foreach (var hud in new[] { typeof(gunname), typeof(shell) })
        {
            var text = Make(hud.Name, null);
            text.AddComponent<GUIText>();
            text.AddComponent(hud);
        }
        // Here, with no previews, the one button ("weapons") does not turn. The two choose rows
        // below have six buttons each, and only their first four, the gun previews, turn.
        menu.objects_menu = Buttons("objects_menu", 0, "weapons");
        menu.objects_choose_1 = Buttons("objects_choose_1", 4, "ak_47_choose", "deagle_choose", "super90_choose", "m40_choose", "next_choose", "menu_choose");
        menu.objects_choose_2 = Buttons("objects_choose_2", 4, "mp5_choose", "m14_choose", "miniuzi_choose", "p90_choose", "preceding_choose", "menu_choose");
        menu.guns_screen_objects = Buttons("guns_screen_objects", 0, "fire", "reload", "back_choose");
        // One shared object at the origin goes into every public field of select whose name ends
        // in "_position". A field whose type cannot hold a GameObject makes SetValue throw.
        var spot = Make("spot", null);
        foreach (var field in typeof(select).GetFields())
            if (field.Name.EndsWith("_position"))
                field.SetValue(menu, spot);
        // Each pair is a gun and the field of its cod_ script that receives the animated model. A
        // gun with no matching select field makes GetField return null, and the call then throws.
        foreach (var (gun, model) in new[] { ("ak47", "ba"), ("deagle", "bh"), ("super90", "bo"), ("m40", "cd"), ("mp5", "cr"), ("m14", "bv"), ("miniuzi", "ck"), ("p90", "cy") })
            typeof(select).GetField(gun + "_screen_objects").SetValue(menu, Gun(gun, model));
        // This must run after the loop above, which fills ak47_screen_objects. Prefab then takes
        // the flash out of play as a template.
        var flash = Make("muzzle_ak47", null);
        flash.AddComponent<Renderer>();
        flash.AddComponent<muzzle_ak47_script>();
        menu.ak47_screen_objects.GetComponent<cod_ak47>().muzzle_ak47 = Player.Prefab(flash);
    }

    /// <summary>
    /// The new object puts itself in play in its constructor, so every object starts in the scene
    /// until Prefab removes it.
    /// </summary>
    static GameObject Make(string name, Transform parent)
    {
        var made = new GameObject(name);
        made.transform.parent = parent;
        return made;
    }

    static GameObject Background(string name)
    {
        // Backgrounds stay in play. They are not prefabs.
        return Make(name, null).AddComponent<Renderer>().gameObject;
    }

    // A prefab of buttons in a row, each tagged as its name; the first ones are gun previews that turn.
    static GameObject Buttons(string name, int previews, params string[] tags)
    {
        // Prefab at the end takes the row and all its buttons out of play together.
        var row = Make(name, null);
        for (var i = 0; i < tags.Length; i++)
        {
            var button = Make(tags[i], row.transform);
            button.tag = tags[i];
            // The row sits at the origin, so a button's world x is 2·i: 0, 2, 4, and so on. Boxes
            // one unit wide leave a one-unit gap between them.
            button.transform.position = new Vector3(2 * i, 0, 0);
            button.AddComponent<BoxCollider>();
            if (i < previews)
                button.AddComponent<rotateGuns>();
        }
        return Player.Prefab(row);
    }

    // A gun's screen prefab: its cod_ script with the model, the muzzle (off), the sound and the clips.
    static GameObject Gun(string gun, string model)
    {
        var screen = Make(gun + "_screen", null);
        screen.AddComponent<AudioSource>();
        // The script type is looked up by name next to select. A name that is not found gives
        // null, and AddComponent then throws.
        var script = screen.AddComponent(typeof(select).Assembly.GetType("cod_" + gun));
        Set(script, model, Animated(gun, screen));
        // Only super90 has this second animated child, stored in balaReloading.
        if (gun == "super90")
            Set(script, "balaReloading", Animated("bala_super90", screen));
        // The object's name doubles as the script field it is stored in, so both must match
        // "muzzle_" + gun + "_position".
        var muzzle = Make("muzzle_" + gun + "_position", screen.transform);
        muzzle.AddComponent<Renderer>().enabled = false;
        Set(script, muzzle.name, muzzle);
        // The clips are empty objects carrying only a name. The animation and the sound for
        // reloading share one name but are of different types.
        Set(script, "shooting_" + gun, new AnimationClip { name = "shooting_" + gun });
        Set(script, "reload", new AnimationClip { name = "reload_" + gun });
        Set(script, "fire", new AudioClip { name = "fire_" + gun });
        Set(script, "reloadclip", new AudioClip { name = "reload_" + gun });
        return Player.Prefab(screen);
    }

    static GameObject Animated(string name, GameObject screen)
    {
        return Make(name, screen.transform).AddComponent<Animation>().gameObject;
    }

    /// <summary>
    /// GetField without flags finds only public fields. A name that is not there gives null and
    /// throws here.
    /// </summary>
    static void Set(Component script, string field, object value)
    {
        script.GetType().GetField(field).SetValue(script, value);
    }
}
