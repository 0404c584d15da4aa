// Replacement for the iTween plug-in: the one tween the scripts call.
using UnityEngine;

public class iTween : MonoBehaviour
{
	Color target;
	float time, timer;
	TextMesh[] texts;
	Color[] from;

	/// <summary>Fades the colour of the target's TextMeshes to the colour over time seconds, frame by frame.</summary>
	public static void ColorTo(GameObject target, Color color, float time)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.target = color;
		tween.time = time;
		tween.texts = target.GetComponentsInChildren<TextMesh>(true);
		tween.from = System.Array.ConvertAll(tween.texts, t => t.color);
	}

	void Update()
	{
		timer += Time.deltaTime;
		for (int i = 0; i < texts.Length; i++) texts[i].color = Color.Lerp(from[i], target, timer / time);
		if (timer >= time) Destroy(this);
	}
}
