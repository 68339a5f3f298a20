/*
 * Describes one vehicle through overrides of Vehicle: prefab name, resource path, prices in
 * premium credits, localisation keys, engine sound, RPM range and enum ID.
 */
using UnityEngine;
using FreakCore;

namespace FreakData
{
	public class SledCar : Vehicle
	{		
		public SledCar()
		{
			// Bought starts as true when the object is built.
			Bought = true;
		}
		
		public override string PrefabName { 
			get 
			{ 
				return "Sled"; 
			}
		}
		  
		public override int BasePrice { 
			get 
			{ 
				return 1000; 
			}
		} 
		
		public override int BaseUpgradePrice 
		{
			get 
			{
				return 30000; 
			}
		}
		
		public override string LanguageKey { 
			get 
			{ 
				return "Vehicle.Tenth"; 
			}
		}
		
		public override string DescriptionLanguageKey { 
			get 
			{ 
				return "Vehicle.TenthDescription"; 
			}
		}
		
		public override Enums.CreditType CreditType { get { return Enums.CreditType.PremiumCredits; } }
		
		/// <summary>
		/// Each read builds a new SledSettings, so changes made to one returned object do not carry
		/// over to the next read.
		/// </summary>
		public override BaseCarSettings CarSettings { get { return new SledSettings(); } }
		
		public override string Path { get { return "Vehicles/Sled"; } }
		  
		public override float MinRpm { get { return 0.3f; } }
		
		public override float MaxRpm { get { return 1f; } }
		
		public override string EngineSoundPath { get { return "Sounds/Engine Sounds/313"; } }
		
		public override Enums.Vehicle GetID()
		{
			return Enums.Vehicle.Ninth;
		}
	}
}
