/*
 * Contracts for the data layer. One is a disposable table bound to an MxAnalyzer that fills itself
 * through an adapter, tracks changes, and saves in two steps or cancels. The other is a business
 * object that wraps one DataRow and reads fields by column name.
 */
using System;
using System.Data;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
    public interface IMaxumDataTable : IDisposable
    {
        void Persist(IBO bo);
        /// <summary>
        /// Program calls Save1 and then Save2 on the same table.
        /// </summary>
        void Save1();
        void Save2();
        void Cancel();
        MxAnalyzer DAL { get; set; }
        void CreateAdapterAndFill();
        bool IsChanged { get; }
        string BOName { get; }
        DataColumn[] PrimaryKey { get; }
    }
    public interface IBO
    {
        void Init(MxAnalyzer mxa, DataRow dr);
        void InitCreated<T>() where T : IBO, new();
        void RaisePropertyChanged(params string[] propName);
        void RaiseFieldChanged(string fieldName);
        BO Create<BO>() where BO : IBO, new();
        DT Field<DT>(string columnName);
        DataRow DR { get; set; }
        bool IsPrimKey(string columnName);
        void Delete();
        void Persist();
    }
}
