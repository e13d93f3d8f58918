/*
 * Holds a name label and a score kept out of the Inspector.
 */
using UnityEngine;

public class FriendTabElement : MonoBehaviour {
	[HideInInspector] public int score;
	public UILabel playerNameLabel;
}
