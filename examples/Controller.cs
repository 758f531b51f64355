using System;
using Controller.SmartData;

internal static partial class Program
{
    // 004's Controller: a S.M.A.R.T. table as Windows returns it (2 bytes revision, 12-byte entries)
    // turned into attribute rows.
    static partial void RunController()
    {
        var table = new byte[2 + 3 * 12];
        table[2] = 9; table[5] = 99; table[7] = 0xD2; table[8] = 0x04;      // power-on hours, raw 1234
        table[14] = 0xC2; table[17] = 100; table[19] = 41;                  // temperature, raw 41
        table[26] = 0xAA; table[29] = 97; table[31] = 5;                    // an id the program does not know
        foreach (var attribute in SmartAttributeParser.Parse(table))
        {
            Console.WriteLine($"004 SmartAttributeParser: {attribute.HexId} {attribute.Type} value={attribute.Value} raw={attribute.RawValue}");
        }
    }
}
