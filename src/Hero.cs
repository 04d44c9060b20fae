/*
 * Empty marker component; MusicManager finds the player's object by looking for it.
 */
using UnityEngine;

public class Hero : MonoBehaviour
{
}
