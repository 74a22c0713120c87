// Stand-in for NGUI's UILabel, which can't be had here: a label that holds the text it shows.
using UnityEngine;

public class UILabel : MonoBehaviour {
	
	public string text;
	
}
