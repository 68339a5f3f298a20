/*
 * Supplies the vehicle data Vehicle asks for: prefab and path, prices in premium credits,
 * localisation keys, engine sound, RPM range and enum ID.
 */
using UnityEngine;
using FreakCore;

namespace FreakData
{
	public class ScifiCar : Vehicle {
	
		/// <summary>
		/// The empty constructor leaves Bought at whatever Vehicle sets.
		/// </summary>
		public ScifiCar()
		{
			
		}
		
		public override string PrefabName { 
			get 
			{ 
				return "HoverCar"; 
			}
		}
		  
		public override int BasePrice { 
			get 
			{ 
				return 200; 
			}
		} 
		
		public override int BaseUpgradePrice 
		{
			get 
			{
				return 15000; 
			}
		}
		
		public override string LanguageKey { 
			get 
			{ 
				return "Vehicle.Third"; 
			}
		}
		
		public override string DescriptionLanguageKey { 
			get 
			{ 
				return "Vehicle.ThirdDescription"; 
			}
		}
		
		public override Enums.CreditType CreditType { get { return Enums.CreditType.PremiumCredits; } }
		
		/// <summary>
		/// Each read builds a new ScifiSettings, so changes made to one returned object do not
		/// carry over to the next read.
		/// </summary>
		public override BaseCarSettings CarSettings { get { return new ScifiSettings(); } }
		
		public override string Path { get { return "Vehicles/HoverCar"; } }
		  
		public override float MinRpm { get { return 0.15f; } }
		
		public override float MaxRpm { get { return 1f; } }
		
		public override string EngineSoundPath { get { return "Sounds/Engine Sounds/hovercar"; } }
		
		public override Enums.Vehicle GetID()
		{
			return Enums.Vehicle.Third;
		}
	}
}
