using UnityEngine;
using ArabicSupport;

/// <summary>
/// Applies the reshaped text once in Start; later changes to the fields are not shown.
/// </summary>
public class Fix3dTextCS : MonoBehaviour {

    public string text;
    public bool tashkeel = true;
    public bool hinduNumbers = true;

	// Use this for initialization
	void Start () {
        // Needs a TextMesh on the same object, or GetComponent returns null and this throws.
        gameObject.GetComponent<TextMesh>().text = ArabicFixer.Fix(text, tashkeel, hinduNumbers);
	}

    // Update is called once per frame
    void Update() {

    }
}
