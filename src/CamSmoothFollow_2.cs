using UnityEngine;

// The second camera mode that UIControl switches to: a CamSmoothFollow with its own settings.
[System.Serializable]
public class CamSmoothFollow_2 : CamSmoothFollow
{
}
