/// <summary>
/// The physics layers of each side: its units and shields, and its shots. A side's shots touch
/// only the other side's units.
/// </summary>
public class LayerManager
{
    public class Layer
    {
        public int unitLayer;
        public int bulletLayer;
        public int unitMask;
        public int oppUnitMask;
    }

    public const int channelLayer = 28;

    static Layer[] _layers =
    {
        new Layer { unitLayer = 8, bulletLayer = 9, unitMask = 1 << 8, oppUnitMask = 1 << 10 },
        new Layer { unitLayer = 10, bulletLayer = 11, unitMask = 1 << 10, oppUnitMask = 1 << 8 },
    };

    public static Layer GetLayer(int playerId)
    {
        return _layers[playerId];
    }

    public static Layer GetLayer(Unit unit)
    {
        return _layers[unit.playerId];
    }
}
