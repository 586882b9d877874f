/*
 * Lists the database provider kinds, stored in a byte, with Null as zero and so as the default
 * value.
 */
namespace DataBaseInterFace
{
    public enum DbProviderType : byte
    {
        Null = 0,
        SqlServer = 1,
        MySql = 2,
        SQLite = 3,
        SQLite_Mem = 4,
        Oracle = 5,
        DM = 6,
        KingBase = 7,
    }
}
