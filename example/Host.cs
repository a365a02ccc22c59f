using UnityEngine;

/// <summary>
/// Unity's part in building a level as its scene would hold it, for the start and the tests.
/// </summary>
public static class Host
{
    // The script on a new object, with each public engine part it uses (agent, animator, sounds, texts) beside it.
    public static T Make<T>(string name, Vector3 position = default, string tag = "Untagged") where T : MonoBehaviour, new()
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = position;
        var script = go.AddComponent<T>();
        foreach (var f in typeof(T).GetFields())
            if (f.GetValue(script) == null && typeof(Behaviour).IsAssignableFrom(f.FieldType))
                f.SetValue(script, typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(f.FieldType).Invoke(go, null));
        return script;
    }
}
