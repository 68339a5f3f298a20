/*
 * Abstract item with a fixed ID and price, and overridable bought, enabled and count state.
 */
using UnityEngine;

namespace FreakData
{
    public abstract class FreakItem
    {
        public abstract Enums.FreakItem ID { get; }
        public abstract int Price { get; }
		public virtual bool Bought { get; set; }
		public virtual bool Enabled { get; set; }
		public virtual int Count { get; set; }

        protected FreakItem()
        {
        }
    }
}
