// Stand-ins for three plug-ins: the DeployGate SDK (prints its install), ProfileStats (an empty
// behaviour) and MeleeWeaponTrail (takes Emit and draws nothing).
using UnityEngine;

public static class DeployGateSDK {
	public static void Install ()
	{
		Debug.Log ("DeployGate installed");
	}
}

public class ProfileStats : MonoBehaviour {
}

public class MeleeWeaponTrail : MonoBehaviour {
	public bool Emit {
		set { }
	}
}
