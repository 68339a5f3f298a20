/*
 * Supplies the vehicle data Vehicle asks for: prefab and path, prices in premium credits,
 * localisation keys, engine sound, RPM range and enum ID.
 */
using UnityEngine;
using FreakCore;
using FreakData;

namespace FreakData
{
	public class GhettoCar : Vehicle {
	
		/// <summary>
		/// The empty constructor leaves Bought at whatever Vehicle sets.
		/// </summary>
		public GhettoCar()
		{
			
		}
		
		public override string PrefabName { 
			get 
			{ 
				return "LowRider"; 
			}
		}
		  
		public override int BasePrice { 
			get 
			{ 
				return 125; 
			}
		} 
		
		public override int BaseUpgradePrice 
		{
			get 
			{
				return 6000; 
			}
		}
		
		public override string LanguageKey { 
			get 
			{ 
				return "Vehicle.Second"; 
			}
		}
		
		public override string DescriptionLanguageKey { 
			get 
			{ 
				return "Vehicle.SecondDescription"; 
			}
		}
		
		public override Enums.CreditType CreditType { get { return Enums.CreditType.PremiumCredits; } }
		
		/// <summary>
		/// Each read builds a new GhettoSettings, so changes made to one returned object do not
		/// carry over to the next read.
		/// </summary>
		public override BaseCarSettings CarSettings { get { return new GhettoSettings(); } }
		
		public override string Path { get { return "Vehicles/LowRider"; } }
		  
		public override float MinRpm { get { return 0.27f; } }
		
		public override float MaxRpm { get { return 0.5f; } }
		
		public override string EngineSoundPath { get { return "Sounds/Engine Sounds/lowrider"; } }
		
		public override Enums.Vehicle GetID()
		{
			return Enums.Vehicle.Second;
		}
	}
}
