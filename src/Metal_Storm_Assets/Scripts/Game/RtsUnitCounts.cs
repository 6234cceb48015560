using System.Collections.Generic;

// A count per unit type.
public class RtsUnitCounts : Dictionary<UnitType, int>
{
}
