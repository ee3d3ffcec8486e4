/*
 * Declares four enums whose members take implicit integer values counting up from zero in
 * declaration order, so inserting or reordering members shifts the numbers of those after them.
 */
namespace Mediocracy
{
	public enum SoundEffects
	{
		ArrowHit,
		ArrowMiss,
		GameLose,
		GameWin,
		MiniGameWin,
		TransponderClick,
		UIButtonClick,
		UIButtonHover
	};

	public enum RandomVoicesGrey
	{
		Communism,
		Dictionary,
		Documentaries,
		KennyG,
		Multivitamins,
		Oatmeal,
		Staplers,
		TaxDollars
	};

	internal enum WorldPrefab
	{
		Man,
		Woman,
		Trump,
		Thorsten,
		BuildingMain,
		BuildingLeft,
		BuildingRight,
		BuildingTop,
		Bed_Object,
		Painting_Object,
		Desk_Object,
		Door_Object,
		Male_Prefab,
		Female_Prefab,
		Menu_Building_Prefab_1,
		Menu_Building_Prefab_2,
		Menu_Building_Prefab_3,
		Menu_Building_Prefab_4,
		Menu_Building_Prefab_5,
		Menu_Building_Prefab_6,
	}

	// User status list
	// User can either be BatS Crazy or Strait
	public enum Status
	{
		/// <summary>
		/// Listed first, so it has value zero and is the default of any unset Status field.
		/// </summary>
		Strait, //"Strait" spelled like this
		BatShitCrazy
	}
}
