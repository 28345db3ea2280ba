/// <summary>
/// Map tool constants: file version 100, a default 40 by 40 map size, and a pattern limit of 7.
/// </summary>
public class MapToolDefine
{
    public const byte CURFILEVERSION = 100;

    public const int DEFAULT_WIDTH_SIZE = 40;
    public const int DEFAULT_HEIGHT_SIZE = 40;

    public const int PATTERN_MAX_COUNT = 7;
}
