// Stand-in for two classes of the fire plug-in (DigitalRuby.PyroParticles) that are not here: FireScript.cs
// names them in its delegates only, and nothing calls a member of theirs.
using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    public class FireProjectileScript : MonoBehaviour { }

    public class MeteorSwarmScript : MonoBehaviour { }
}
