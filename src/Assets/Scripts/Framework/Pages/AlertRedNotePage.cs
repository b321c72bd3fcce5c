using UnityEngine;

// The red note shown while the connection to the server is lost; its text is in its view.
public class AlertRedNotePage : MonoBehaviour
{
}
