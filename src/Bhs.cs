using UnityEngine;

/// <summary>
/// The notices that the doors show, on "Language".
/// </summary>
public class Bhs : MonoBehaviour
{
    public string n1 = "The door is locked and you have no key.";
    public string n2 = "You unlocked the door with your key.";
    public string n3 = "You need a key.";
    public string n4 = "The door isn't locked.";
    public string n5 = "The door is open.";
}
