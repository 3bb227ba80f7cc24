/*
 * A boss health bar. It shrinks the sprite width in proportion to the remaining energy, and Enable
 * shows it with a localized boss name chosen by type index.
 */
using UnityEngine;

public class BossEnergyBar : MonoBehaviour
{
	UISprite energyBar;
	UILabel bossName;
	public UILocalize[] bossNames;
	
	private float energy;
	private float startEnergy;
	private int startWidth;
	
	private void Awake()
	{
		energyBar = transform.FindChild("EnergyBar").GetComponent<UISprite>();
		bossName = transform.FindChild("BossName").GetComponent<UILabel>();
		startWidth = energyBar.width;
	}
	
	public void InitStart()
	{
		gameObject.SetActive(false);
	}
	
	public void SetStartEnergy(float energy)
	{
		this.startEnergy = energy;
		this.energy = energy;
		energyBar.width = startWidth;
	}
	
	public void GetDamage(float energy)
	{
		// Width is startWidth × energy / startEnergy, using the parameter rather than the stored
		// field. Example: 200 px at 30 of 120 gives 50. SetStartEnergy must run first so that
		// startEnergy is nonzero.
		energyBar.width = (int) (startWidth * (energy/startEnergy));
	}
	
	public void Enable(int type)
	{
		// An out-of-range type only logs a message and keeps the previous name, but the bar is
		// still shown.
		if(type >= bossNames.Length || type < 0){ Debug.Log("type error"); }
		else {bossName.text = Localization.Get(bossNames[type].key);}
		gameObject.SetActive(true);

	}
	
	public void Disable()
	{
		gameObject.SetActive(false);
	}
}
