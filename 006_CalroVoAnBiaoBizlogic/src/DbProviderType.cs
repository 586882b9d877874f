/*
 * Lists the database kinds a caller can choose, stored in one byte.
 */
namespace CalroVo.AnBiao.Bizlogic
{
    public enum DbProviderType : byte
    {
        Null,
        SqlServer,
        MySql,
        SQLite,
        SQLite_Mem,
        Oracle,
        DM,
        KingBase,
        Gaussdb,
        ShenTong
    }
}
