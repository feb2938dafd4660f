using UnityEngine;

// MobileInput: Encapsulates mouse/touch input. Detects taps.
public class MobileInput : MonoBehaviour {
    public static MobileInput Instance { get; set; }

    /// <summary>
    /// Last instance to wake replaces Instance; null until then.
    /// </summary>
    void Awake() { Instance = this; }

    void Update() {
    }

    // Detect simple tap
    public bool Tap() { return Input.GetMouseButtonDown(0); }
}
