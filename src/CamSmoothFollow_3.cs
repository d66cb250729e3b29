using UnityEngine;

// The third camera mode that UIControl switches to: a CamSmoothFollow with its own settings.
[System.Serializable]
public class CamSmoothFollow_3 : CamSmoothFollow
{
}
