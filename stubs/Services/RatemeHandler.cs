// Stand-in for the WelbeVel rate-me plug-in (the store's rating prompt): prints what it was asked.
using UnityEngine;

namespace WelbeVel.Rateme
{
    public class RatemeHandler
    {
        public void SecureShowNow() => Debug.Log("Rateme: store rating prompt shown");
    }
}
