/*
 * Maps one table row (three columns plus a row guid) onto an entity held in private fields. Each
 * setter passes the column key, DbType and value to the inherited Record method and then stores
 * the value locally. FillEntity copies reader columns into those fields and marks the entity
 * initialized. Select, FindOne and FindAll use it as the per-row callback for DBTableHelper.
 */
using CalroVo.ZTBIntelligentEvaluation.Common;
using CalroVo.ZTBIntelligentEvaluation.Common.ClmSpace;
using CalroVo.ZTBIntelligentEvaluation.DataBase;
using CalroVo.ZTBIntelligentEvaluation.DataBase.DBEntity;
using CalroVo.ZTBIntelligentEvaluation.Entity;
using System;
using System.Collections.Generic;
using System.Data;

namespace ImportTargetModels
{
    internal class RecordEntity : BaseDBEntity
    {
        private object _FJMC;
        private int _SFWXSYJY;
        private object _SUMMARY;

        public string GetTitle()
        {
            var v = this._FJMC;

            // The cast on a null object yields null, so a title never set or filled comes back as
            // null.
            return (string)v;
        }

        public void SetTitle(string value)
        {
            this.Record(TableField.ClassInfoXYFZ.FJMC, DbType.String, value); this._FJMC = value;
        }

        public int GetPriority()
        {
            var v = this._SFWXSYJY;

            // Returns 0 when the priority was never set or filled.
            return v;
        }

        public void SetPriority(int value)
        {
            this.Record(TableField.ClassInfoXYFZ.SFWXSYJY, DbType.Int32, value); this._SFWXSYJY = value;
        }

        public string GetSummary()
        {
            var v = this._SUMMARY;

            return (string)v;
        }

        public void SetSummary(string value)
        {
            this.Record(TableField.ClassInfoXYFZ.SUMMARY, DbType.String, value); this._SUMMARY = value;
        }

        public override IBaseDBEntity FillEntity(IDataReader dataReader)
        {
            this._rowGuid = dataReader[TableField.ClassInfoXYFZ.ROWGUID].ToString();

            // A database NULL arrives as DBNull.Value rather than null, so this check passes and
            // ToString stores an empty string.
            if (dataReader[TableField.ClassInfoXYFZ.FJMC] != null)
            {
                this._FJMC = dataReader[TableField.ClassInfoXYFZ.FJMC].ToString();
            }

            if (dataReader[TableField.ClassInfoXYFZ.SFWXSYJY] != null)
            {
                // int.Parse throws a FormatException if the text returned for this column is not
                // an integer.
                this._SFWXSYJY = int.Parse(CommonFunctions.GetDataReaderValue(dataReader, TableField.ClassInfoXYFZ.SFWXSYJY, TableField.ClassInfoXYFZ.SFWXSYJY));
            }

            if (dataReader[TableField.ClassInfoXYFZ.SUMMARY] != null)
            {
                this._SUMMARY = dataReader[TableField.ClassInfoXYFZ.SUMMARY].ToString();
            }

            // Set only after every column has been copied, so an exception above leaves the flag
            // unchanged.
            this._IsInit = true;

            return this;
        }

        /// <summary>
        /// 获取表字段
        /// </summary>
        /// <returns></returns>
        protected override string GetTableFields()
        {
            // The column definitions are returned as literal SQL text, with a comma after each
            // entry.
            return @"
            FJMC NVARCHAR (50)                              , 
            SFWXSYJY int                              , 
            SUMMARY NTEXT                              , 
";
        }

        public override void Select(DBOperateBase dbOperate)
        {
            // The callback fills this same instance, so the current object receives the row's
            // values.
            new DBTableHelper<RecordEntity>(dbOperate as DBOperateBase).QueryTableEntity(dataReader =>
            {
                return (RecordEntity)this.FillEntity(dataReader);
            }, this.GetSelectSqlCommand());
        }

        public override void Insert(DBOperateBase dbOperate)
        {
            new DBTableHelper<RecordEntity>(dbOperate as DBOperateBase).ExecuteDBCommand(this, DBCmdType.Insert);
        }

        public override void Update(DBOperateBase dbOperate)
        {
            new DBTableHelper<RecordEntity>(dbOperate as DBOperateBase).ExecuteDBCommand(this, DBCmdType.Update);

        }

        public override void Delete(DBOperateBase dbOperate)
        {
            new DBTableHelper<RecordEntity>(dbOperate as DBOperateBase).ExecuteDBCommand(this, DBCmdType.Delete);
        }

        public static RecordEntity FindOne(object p_dbOperate, string p_whereSql = "", params DBCmdParameter[] p_lstCmdParameter)
        {
            var entity = new RecordEntity();

            // InitEntitySqlCmd builds the SQL from the where clause, and the same parameters are
            // passed again for execution.
            var result = new DBTableHelper<RecordEntity>((DBOperateBase)p_dbOperate).QueryTableEntity(dataReader =>
            {
                return (RecordEntity)entity.FillEntity(dataReader);
            }, entity.InitEntitySqlCmd(p_whereSql, p_lstCmdParameter), p_lstCmdParameter);

            return result;
        }

        public static List<RecordEntity> FindAll(object p_dbOperate, string p_whereSql = "", params DBCmdParameter[] p_lstCmdParameter)
        {
            // This instance is used only to build the SQL command; the rows go into entities from
            // the factory below.
            var entity = new RecordEntity();

            var result = new DBTableHelper<RecordEntity>((DBOperateBase)p_dbOperate).QueryTableLstEntity(() =>
            {
                // A new entity for each row keeps list items from sharing field values.
                return new RecordEntity();
            }, (sender, dataReader) =>
            {
                // sender is invoked to get the entity that this row fills.
                return (RecordEntity)sender().FillEntity(dataReader);
            }, entity.InitEntitySqlCmd(p_whereSql, p_lstCmdParameter), p_lstCmdParameter);


            return result;
        }
    }
}
