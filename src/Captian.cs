/*
 * Holds four integer stats as plain auto-properties without logic.
 */
using UnityEngine;

public class Captian : MonoBehaviour
{
    public int att { get; set; }
    public int def { get; set; }
    public int energy { get; set; }
    public int score { get; set; }
}
