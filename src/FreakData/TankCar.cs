/*
 * Supplies the vehicle data Vehicle asks for: prefab and path, prices in premium credits,
 * localisation keys, engine sound, RPM range and enum ID.
 */
using UnityEngine;
using FreakCore;

namespace FreakData
{
	public class TankCar : Vehicle {
	
		/// <summary>
		/// The empty constructor leaves Bought at whatever Vehicle sets.
		/// </summary>
		public TankCar()
		{
			
		}
		
		public override string PrefabName { 
			get 
			{ 
				return "Tank"; 
			}
		}
		  
		public override int BasePrice { 
			get 
			{ 
				return 300; 
			}
		} 
		
		public override int BaseUpgradePrice 
		{
			get 
			{
				return 20000; 
			}
		}
		
		public override string LanguageKey { 
			get 
			{ 
				return "Vehicle.Fourth"; 
			}
		}
		
		public override string DescriptionLanguageKey { 
			get 
			{ 
				return "Vehicle.FourthDescription"; 
			}
		}
		
		public override Enums.CreditType CreditType { get { return Enums.CreditType.PremiumCredits; } }
		
		/// <summary>
		/// Each read builds a new TankSettings, so changes made to one returned object do not carry
		/// over to the next read.
		/// </summary>
		public override BaseCarSettings CarSettings { get { return new TankSettings(); } }
		
		public override string Path { get { return "Vehicles/Tank"; } }
		  
		public override float MinRpm { get { return 0.2f; } }
		
		public override float MaxRpm { get { return 0.9f; } }
		
		public override string EngineSoundPath { get { return "Sounds/Engine Sounds/communism"; } }
		
		public override Enums.Vehicle GetID()
		{
			return Enums.Vehicle.Fourth;
		}
	}
}
