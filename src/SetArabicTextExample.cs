using UnityEngine;
using ArabicSupport;

public class SetArabicTextExample : MonoBehaviour {

    public string text;

	// Use this for initialization
	void Start () {
        // Shows the raw string beside the fixed one, with both fixer flags turned off.
        gameObject.GetComponent<GUIText>().text = "This sentence (wrong display):\n" + text + "\n\nWill appear correctly as:\n" + ArabicFixer.Fix(text, false, false);
	}

    // Update is called once per frame
    void Update() {

    }
}
