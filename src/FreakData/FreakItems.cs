/*
 * Defines the purchasable items as FreakItem subclasses. Each gives an Enums.FreakItem ID and a
 * Price, and some also override Count, Bought or Enabled. Counted items keep their own private
 * counter. Ballon and ExtraTime instead derive a count of 1 or 0 from Bought.
 */
namespace FreakData
{
    using Enums;

    public class Ballon : FreakItem
    {
        private int _shots;

        public Ballon()
        {

        }

        public override Enums.FreakItem ID { get { return Enums.FreakItem.ballon; } }
        public override int Price { get { return 20; } }
        /// <summary>
        /// Count here only reads Bought: 1 once the item is bought, 0 before.
        /// </summary>
        public override int Count { get { if (Bought) return 1; return 0; } }
    }
    public class Boost : FreakItem
    {
        private int _shots;

        public Boost()
        {
            // Goes through the overridden Count setter, so _shots starts at 3.
            Count = 3;
        }

        public override Enums.FreakItem ID { get { return Enums.FreakItem.Boost; } }
        public override bool Bought
        {
            get
            {
                return base.Bought;
            }
            set
            {
                base.Bought = value;
            }
        }
        /// <summary>
        /// The getter ignores base.Enabled and reports Bought alone. A value written through the
        /// setter reaches base.Enabled but does not change what this getter returns.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                if (Bought)
                {
                    return true;
                }
                return false;
            }
            set
            {
                base.Enabled = value;
            }
        }
        /// <summary>
        /// The price depends on ownership: 100 before the first purchase, then 15 once Bought is
        /// true.
        /// </summary>
        public override int Price { get { if (!Bought) { return 100; } return 15; } }
        public override int Count { get { return _shots; } set { _shots = value; } }
    }
    public class ExtraTime : FreakItem
    {
        public ExtraTime()
        {

        }

        public override Enums.FreakItem ID { get { return Enums.FreakItem.ExtraTime; } }
        public override int Price { get { return 10; } }
        public override int Count { get { if (Bought) return 1;  return  0; } }
    }
    public class GhostCar : FreakItem
    {
        public GhostCar()
        {

        }

        public override int Price { get { return 450; } }
        public override Enums.FreakItem ID { get { return Enums.FreakItem.GhostCar; } }
    }
    public class Helmet : FreakItem
    {
        public Helmet()
        {

        }
        
        public override int Price { get { return 20; } }
        public override Enums.FreakItem ID { get { return Enums.FreakItem.Helmet; } }
    }
    public class Magnet : FreakItem
    {
        public Magnet()
        {

        }

        public override int Price { get { return 10; } }
        public override Enums.FreakItem ID { get { return Enums.FreakItem.Magnet; } }
    }
    public class PowerGrip : FreakItem
    {
        private int _grips;

        public PowerGrip()
        {
            // Starts at zero grips. Count reads and writes this same field.
            _grips = 0;
        }

        public override int Price { get { return 300; } }
        public override Enums.FreakItem ID { get { return Enums.FreakItem.PowerGrip; } }
        public override int Count { get { return _grips; } set { _grips = value; } }
    }
    public class Spring : FreakItem
    {
        private int _shots;

        public Spring()
        {

        }

        public override Enums.FreakItem ID { get { return Enums.FreakItem.Spring; } }
        public override int Price { get { return 5; } }
        public override int Count 
        { 
            get 
            { 
                return _shots; 
            } 
            // Negative values are clamped to zero: setting -2 stores 0, while setting 4 stores 4.
            // Count therefore never drops below zero through this setter.
            set 
            { 
                if (value >= 0)
                {
                    _shots = value; 
                }
                else
                {
                    _shots = 0;
                }
            } 
        }
    }
    public class UnlimitedHelmet : FreakItem
    {
        public UnlimitedHelmet()
        {

        }

        public override int Price { get { return 300; } }
        public override Enums.FreakItem ID { get { return Enums.FreakItem.UnlimitedHelmet; } }
    }
}
