// Does the engine's part for "Test Scene": builds the scene's objects in code, as the scene file
// would, then runs frames, clicks and hits from typed lines.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class TestScene
{
    public static void Load()
    {
        // Registers the builder before loading, since LoadLevel clears Engine.objects and then
        // calls the builder stored under the scene name; any later LoadLevel of "Test Scene" runs
        // Build again the same way.
        Engine.scenes["Test Scene"] = Build;
        Application.LoadLevel("Test Scene");
    }

    static void Build()
    {
        var car = new GameObject("GreenRaceCar");
        car.AddComponent<CarControlCS>();
        car.AddComponent<CarCollsion>();
        new GameObject("admob").AddComponent<GoogleMobileAdsDemoScript>();

        var manager = new GameObject("GameManager").AddComponent<GameManager>();
        // Each public Component-typed field of GameManager gets its own object named after the
        // field, e.g. muteButton becomes an object "muteButton" holding a new Button; GameObject
        // fields are not Components, so NeonCar and carRot are set by hand below.
        foreach (var field in Fields())
            field.SetValue(manager, new GameObject(field.Name).AddComponent(field.FieldType));
        // Button.image is a field of the Button, not of GameManager, so the loop above leaves it
        // null; the sprite stays null when Resources/VOLUME.png is not beside the program, which
        // is why Show reads it with ?.
        manager.muteButton.image = manager.muteButton.gameObject.AddComponent<Image>();
        manager.muteButton.image.sprite = Resources.Load<Sprite>("VOLUME");
        manager.NeonCar = car;
        manager.carRot = car;

        var sky = new GameObject("Sky");
        sky.AddComponent<Renderer>();
        // Material n-1 is named "Sky" + n, so index 0 is Sky1 and index 8 is Sky9; the Renderer's
        // own material starts null.
        sky.AddComponent<SkyBoxChagne>().matr = Enumerable.Range(1, 9).Select(n => new Material { name = "Sky" + n }).ToArray();

        var road = new GameObject("Road").AddComponent<EnvironmentRepition>();
        road.obj = new GameObject("RoadA");
        road.obj2 = new GameObject("RoadB");
        // Prefabs: assets to copy from, not objects in the scene.
        UnityEngine.Object.Destroy(road.obj);
        // Destroy only takes them out of Engine.objects, so Find and Begin skip them while the
        // road fields still hold them for copying.
        UnityEngine.Object.Destroy(road.obj2);

        new GameObject("Hurdle") { tag = "Obstacle" }.AddComponent<HurdelsMove>();
        new GameObject("Hurdle1") { tag = "Obstacle" }.AddComponent<HurdelsMove1>();
        // The tree keeps the "Untagged" tag, so a hit on it differs from a hit on a hurdle only in
        // the tag.
        new GameObject("Tree");
    }

    // The Image, Button and Text fields, each on an object of its own named after the field.
    static FieldInfo[] Fields()
    {
        // GetFields without flags gives public fields only, and the order it returns is the order
        // in which Shown lists the panels.
        return typeof(GameManager).GetFields().Where(f => f.FieldType.IsSubclassOf(typeof(Component))).ToArray();
    }

    // The panels shown now.
    public static Image[] Shown(GameManager manager)
    {
        return Fields().Select(f => f.GetValue(manager)).OfType<Image>().Where(p => p.gameObject.activeSelf).ToArray();
    }

    static void Show()
    {
        // Begin comes first so that behaviours built since the last frame, as after a reload, have
        // run Start before their state is printed.
        Engine.Begin();
        var manager = GameObject.Find("GameManager").GetComponent<GameManager>();
        var car = GameObject.Find("GreenRaceCar");
        Console.WriteLine("panels: " + string.Join(" ", Shown(manager).Select(p => p.gameObject.name)) + " | score " + manager.scoreText.text
            + " | best" + manager.HighScoreText.text + " | sky " + GameObject.Find("Sky").GetComponent<Renderer>().material?.name
            + " | icon " + manager.muteButton.image.sprite?.name + " | sound " + manager.soundBool + " | timeScale " + Time.timeScale);
        Console.WriteLine("car: maxSpeed " + car.GetComponent<CarControlCS>().maxSpeed + " z " + car.transform.position.z
            + " | road " + string.Join(" ", Engine.objects.Where(o => o.name.EndsWith("(Clone)")).Select(o => o.name + "@" + o.transform.position.z))
            + " | rotation " + (car.transform.rotation.Equals(Quaternion.identity) ? "identity" : "turned")
            + " | hurdles y " + GameObject.Find("Hurdle").transform.position.y + " " + GameObject.Find("Hurdle1").transform.position.y);
    }

    public static void Main()
    {
        Load();
        Show();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            // A number runs that many frames; "hit NAME" sends OnCollisionEnter to the car about
            // the object named by the last word; any other first word goes to GameManager as a
            // message, e.g. "playFunc", and a name that no component has prints the stub's
            // no-receiver line.
            if (int.TryParse(words[0], out var frames))
                for (var i = 0; i < frames; i++)
                    Engine.Step();
            else if (words[0] == "hit" && GameObject.Find(words.Last()) == null)
                Console.WriteLine("no object " + words.Last());
            else if (words[0] == "hit")
                Engine.Send(GameObject.Find("GreenRaceCar"), "OnCollisionEnter", new Collision { gameObject = GameObject.Find(words.Last()) });
            else
                Engine.Send(GameObject.Find("GameManager"), words[0]);
            if (Engine.quit)
                Console.WriteLine("quit");
            else
                Show();
        }
    }
}
