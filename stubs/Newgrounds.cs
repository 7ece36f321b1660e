// Stand-in for the Newgrounds web portal API (Newgrounds.Main) that StatTracker posts to. There is
// no portal here: each call is recorded by printing what it was sent.
using UnityEngine;

namespace Newgrounds
{
    public class Main : MonoBehaviour
    {
        public void PostScore(string name, int value) => Host.Print("Newgrounds PostScore " + name + " " + value);
        public void UnlockMedal(string name) => Host.Print("Newgrounds UnlockMedal " + name);
    }
}
