// Stand-ins for outside assets that can't be had here: the Invector third-person controller, the Standard
// Assets lens aberrations image effect, and the Crosshair and Outline components that Gerbang requires.
using UnityEngine;

namespace Invector.CharacterController
{
    public class vThirdPersonController : MonoBehaviour
    {
        public bool lockMovement;
    }
}

namespace UnityStandardAssets.CinematicEffects
{
    public class LensAberrations : MonoBehaviour { }
}

public class Crosshair : MonoBehaviour { }

public class Outline : MonoBehaviour { }
