/*
 * Serializable save record for one item: ID, count, and the bought and enabled flags.
 */
using System;

[Serializable]
public class SerializableFreakItem
{
    public Enums.FreakItem ID { get; set; }

    public int Count { get; set; }

    public bool Bought { get; set; }

    public bool Enabled { get; set; }
}
