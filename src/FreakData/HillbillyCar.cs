/*
 * Describes one vehicle through overrides of Vehicle: prefab name, resource path, prices in
 * premium credits, localisation keys, engine sound, RPM range and enum ID.
 */
using UnityEngine;
using FreakCore;

namespace FreakData
{
	public class HillbillyCar : Vehicle
	{
		public HillbillyCar()
		{
			// Bought starts as true when the object is built.
			Bought = true; 
		}
		
		public override string PrefabName { 
			get 
			{ 
				return "Hillbilly"; 
			}
		}
		  
		public override int BasePrice { 
			get 
			{ 
				return 0; 
			}
		} 
		
		public override int BaseUpgradePrice 
		{
			get 
			{
				return 5000; 
			}
		}
		
		public override string LanguageKey { 
			get 
			{ 
				return "Vehicle.First"; 
			}
		}
		
		public override string DescriptionLanguageKey { 
			get 
			{ 
				return "Vehicle.FirstDescription"; 
			}
		}
		
		public override Enums.CreditType CreditType { get { return Enums.CreditType.PremiumCredits; } }
		
		/// <summary>
		/// Each read builds a new HillbillySettings, so changes made to one returned object do not
		/// carry over to the next read.
		/// </summary>
		public override BaseCarSettings CarSettings { get { return new HillbillySettings(); } }
		
		public override string Path { get { return "Vehicles/Hillbilly"; } }
		  
		public override float MinRpm { get { return 0.15f; } }
		
		public override float MaxRpm { get { return 0.35f; } }
		
		public override string EngineSoundPath { get { return "Sounds/Engine Sounds/hillbilly"; } }
		
		public override Enums.Vehicle GetID()
		{
			return Enums.Vehicle.First;
		}
	}
}
