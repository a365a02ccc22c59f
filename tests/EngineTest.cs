using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene in static state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays Unity's part for a test: a new empty scene, objects built as a level holds them, frames stepped.
/// </summary>
public abstract class EngineTest
{
    protected EngineTest() => Application.LoadLevel(0);

    protected static void Run(float seconds)
    {
        float end = Time.time + seconds;
        while (Time.time < end)
            Time.Step();
    }

    // The script on a new level 1 object (x -0.19, as the monsters hold it) with a collider and the parts it uses.
    protected static T Make<T>(string name, float z = 0, string tag = "Untagged", bool prefab = false) where T : MonoBehaviour, new()
    {
        var script = Host.Make<T>(name, new Vector3(-0.19f, 0, z), tag);
        script.gameObject.AddComponent<CapsuleCollider>();
        script.gameObject.SetActive(!prefab);
        return script;
    }

    // A prefab, kept out of the running scene, or a plain point of the level.
    protected static GameObject Point(string name, float z = 0, bool prefab = false)
    {
        var point = new GameObject(name);
        point.transform.position = new Vector3(-0.19f, 0, z);
        point.SetActive(!prefab);
        return point;
    }

    // The live copies of a prefab in the scene.
    protected static Transform[] Copies(string name) =>
        Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Where(t => t.gameObject.name == name + "(Clone)").ToArray();

    // A contact: the other object's collider delivered to OnTriggerEnter, as the physics engine would.
    protected static GameObject Touch(Component target, string tag = "bullet")
    {
        var other = new GameObject(tag) { tag = tag };
        target.SendMessage("OnTriggerEnter", other.AddComponent<Collider>());
        return other;
    }
}
