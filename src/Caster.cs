/*
 * Carries out one power-up of a given kind for a car, then removes it. The kinds are a missile
 * spawned ahead of the car, a speed or shield boost on the caster's own car, or a speed change on
 * every other car. Over a NetworkView each action goes out as an RPC to all peers, including the
 * sender; without one the effect is built locally. Both CastEffect overloads share this body, one
 * using the owner field and one a car passed in. Both end by clearing the car's powerUp and
 * deactivating this caster's GameObject.
 */
using UnityEngine;

public class Caster : MonoBehaviour {

	public enum TypeEffect{Missle, Owner, Enemies}

	/// <summary>
	/// Found lazily from the UIInfo on the root when unset; the overload that takes a car does not
	/// use it.
	/// </summary>
	public RollCagePhysics owner;
	public GameObject effect;
	public TypeEffect type;

	// Update is called once per frame
	void Update () {
		if (owner == null) 
		{
			owner = transform.root.GetComponent<UIInfo>().rollcage;
			if (owner == null) return;
			// A caster bound to a networked car owned by another peer disables itself, so its
			// Update stops running.
			if (owner.GetComponent<NetworkView>() && !owner.GetComponent<NetworkView>().isMine) 
			{
				this.enabled = false;
			}
		}
	}

	public void CastEffect ()
	{
		switch (type) 
		{
			// The spawn point is the owner's position plus twice its unit forward vector, which is
			// 2 units ahead along its facing.
			case TypeEffect.Missle: 
				if (owner.networkView)
				{
					owner.networkView.RPC("SendMissle", RPCMode.All, owner.transform.position + 2 * owner.transform.forward, owner.transform.rotation);
				} else 
				{
					// Locally the effect template is cloned and told its owner before being
					// activated.
					GameObject C = Instantiate(effect.gameObject, owner.transform.position + 2 * owner.transform.forward, owner.transform.rotation) as GameObject;
					C.GetComponent<MissleEffect> ().owner = owner;
					C.SetActive(true);
				}
				break;

			case TypeEffect.Owner:
				// SpeedEffect is checked first, so a template carrying both components gives only
				// the speed effect.
				if (effect.GetComponent<SpeedEffect>()) 
				{
					if (owner.networkView)
					{
						owner.networkView.RPC("AddSpeedEffect", RPCMode.All,
						                      effect.GetComponent<SpeedEffect>().accEffect,
						                      effect.GetComponent<SpeedEffect>().maxSpeedEffect,
						                      effect.GetComponent<SpeedEffect>().timeOfEffect);
					} else 
					{
						// Values are copied from the template's component onto a new component on
						// the car; Activate is called for speed but not for shield.
						SpeedEffect S = owner.gameObject.AddComponent<SpeedEffect>();
						S.accEffect = effect.GetComponent<SpeedEffect>().accEffect;
						S.maxSpeedEffect = effect.GetComponent<SpeedEffect>().maxSpeedEffect;
						S.timeOfEffect = effect.GetComponent<SpeedEffect>().timeOfEffect;
						S.Activate();
					}
				} else if (effect.GetComponent<ShieldEffect>())
				{
					if (owner.networkView)
					{
						owner.networkView.RPC("AddShieldEffect", RPCMode.All,
						                      effect.GetComponent<ShieldEffect>().timeOfEffect);
					} else 
					{
						ShieldEffect S = owner.gameObject.AddComponent<ShieldEffect>();
						S.timeOfEffect = effect.GetComponent<ShieldEffect>().timeOfEffect;
					}
				}
				break;

			case TypeEffect.Enemies:
				// Here only a SpeedEffect template is applied, to every RollCagePhysics in the
				// scene other than the owner.
				if (effect.GetComponent<SpeedEffect>()) 
				{
					if (owner.networkView)
					{
						// Each target's own NetworkView sends the RPC, so in a networked game
						// every other car needs one.
						foreach (RollCagePhysics R in FindObjectsOfType(typeof (RollCagePhysics))) 
						{
							if (R != owner) 
							{
								R.networkView.RPC("AddSpeedEffect", RPCMode.All,
								                  effect.GetComponent<SpeedEffect>().accEffect,
								                  effect.GetComponent<SpeedEffect>().maxSpeedEffect,
								                  effect.GetComponent<SpeedEffect>().timeOfEffect);
							}
						}
					} else 
					{
						foreach (RollCagePhysics R in FindObjectsOfType(typeof (RollCagePhysics))) 
						{
							if (R != owner) 
							{
								SpeedEffect S = R.gameObject.AddComponent<SpeedEffect>();
								S.accEffect = effect.GetComponent<SpeedEffect>().accEffect;
								S.maxSpeedEffect = effect.GetComponent<SpeedEffect>().maxSpeedEffect;
								S.timeOfEffect = effect.GetComponent<SpeedEffect>().timeOfEffect;
								S.Activate();
							}
						}
					}
				}
				break;
		}
		// Clearing powerUp lets the car collect a new pickup, since CollectPowerUp only grants to
		// cars at 0; the caster stays inactive until something reactivates it.
		owner.powerUp = 0;
		gameObject.SetActive (false);
	}
	
	/// <summary>
	/// Same as the overload above but acting for the given car, which AIcontrol passes in; the
	/// parameter hides the owner field throughout.
	/// </summary>
	public void CastEffect (RollCagePhysics owner)
	{
		switch (type) 
		{
		case TypeEffect.Missle: 
			if (owner.networkView)
			{
				owner.networkView.RPC("SendMissle", RPCMode.All, owner.transform.position + 2 * owner.transform.forward, owner.transform.rotation);
			} else 
			{
				GameObject C = Instantiate(effect.gameObject, owner.transform.position + 2 * owner.transform.forward, owner.transform.rotation) as GameObject;
				C.GetComponent<MissleEffect> ().owner = owner;
				C.SetActive(true);
			}
			break;
			
		case TypeEffect.Owner:
			if (effect.GetComponent<SpeedEffect>()) 
			{
				if (owner.networkView)
				{
					owner.networkView.RPC("AddSpeedEffect", RPCMode.All,
					                      effect.GetComponent<SpeedEffect>().accEffect,
					                      effect.GetComponent<SpeedEffect>().maxSpeedEffect,
					                      effect.GetComponent<SpeedEffect>().timeOfEffect);
				} else 
				{
					SpeedEffect S = owner.gameObject.AddComponent<SpeedEffect>();
					S.accEffect = effect.GetComponent<SpeedEffect>().accEffect;
					S.maxSpeedEffect = effect.GetComponent<SpeedEffect>().maxSpeedEffect;
					S.timeOfEffect = effect.GetComponent<SpeedEffect>().timeOfEffect;
					S.Activate();
				}
			} else if (effect.GetComponent<ShieldEffect>())
			{
				if (owner.networkView)
				{
					owner.networkView.RPC("AddShieldEffect", RPCMode.All,
					                      effect.GetComponent<ShieldEffect>().timeOfEffect);
				} else 
				{
					ShieldEffect S = owner.gameObject.AddComponent<ShieldEffect>();
					S.timeOfEffect = effect.GetComponent<ShieldEffect>().timeOfEffect;
				}
			}
			break;
			
		case TypeEffect.Enemies:
			if (effect.GetComponent<SpeedEffect>()) 
			{
				if (owner.networkView)
				{
					foreach (RollCagePhysics R in FindObjectsOfType(typeof (RollCagePhysics))) 
					{
						if (R != owner) 
						{
							R.networkView.RPC("AddSpeedEffect", RPCMode.All,
							                  effect.GetComponent<SpeedEffect>().accEffect,
							                  effect.GetComponent<SpeedEffect>().maxSpeedEffect,
							                  effect.GetComponent<SpeedEffect>().timeOfEffect);
						}
					}
				} else 
				{
					foreach (RollCagePhysics R in FindObjectsOfType(typeof (RollCagePhysics))) 
					{
						if (R != owner) 
						{
							SpeedEffect S = R.gameObject.AddComponent<SpeedEffect>();
							S.accEffect = effect.GetComponent<SpeedEffect>().accEffect;
							S.maxSpeedEffect = effect.GetComponent<SpeedEffect>().maxSpeedEffect;
							S.timeOfEffect = effect.GetComponent<SpeedEffect>().timeOfEffect;
							S.Activate();
						}
					}
				}
			}
			break;
		}
		// Clears the passed car's powerUp, not the field's.
		owner.powerUp = 0;
		gameObject.SetActive (false);
	}
}
