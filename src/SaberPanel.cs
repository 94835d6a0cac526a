/*
 * Stack panel whose four lifecycle overrides are empty and skip base, so no transition changes
 * anything here.
 */
using System.Collections; using System.Collections.Generic; using UnityEngine; public class SaberPanel : BasePanel  {
    public override void OnEnter()
    {
    }

    public override void OnPause()
    {
    }

    public override void OnResume()
    {
    }

    public override void OnExit()
    {
    }
}
