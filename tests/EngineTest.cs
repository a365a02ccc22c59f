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

    // The script on a new object, with each public engine part it uses (agent, animator, sounds, texts) beside it.
    protected static T Make<T>(string name, float z = 0, string tag = "Untagged") where T : MonoBehaviour, new()
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(-0.19f, 0, z);
        go.AddComponent<CapsuleCollider>();
        var script = go.AddComponent<T>();
        foreach (var f in typeof(T).GetFields())
            if (f.GetValue(script) == null && typeof(Behaviour).IsAssignableFrom(f.FieldType))
                f.SetValue(script, typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(f.FieldType).Invoke(go, null));
        return script;
    }

    // A contact: the other object's collider delivered to OnTriggerEnter, as the physics engine would.
    protected static GameObject Touch(Component target, string tag = "bullet")
    {
        var other = new GameObject(tag) { tag = tag };
        target.SendMessage("OnTriggerEnter", other.AddComponent<Collider>());
        return other;
    }
}
