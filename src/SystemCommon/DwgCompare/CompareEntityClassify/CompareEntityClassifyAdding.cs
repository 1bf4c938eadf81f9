/*
 * Finds entities that are present in the new drawing but not in the old one, matching by handle,
 * and copies their rows out of the new drawing's handle table into a fresh table with the same
 * three columns.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZwSoft.ZwCAD.DatabaseServices;
using DataTable = System.Data.DataTable;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgCompare.CompareEntityClassify
{
    internal class CompareEntityClassifyAdding
    {
        public static List<Handle> GetAddingHandleList(List<Handle> oldFileHandleList, List<Handle> newFileHandleList)
        {
            var listHandleNewly = new List<Handle>();
            var nullOldFlag = oldFileHandleList == null || oldFileHandleList.Count == 0;
            var nullNewFlag = newFileHandleList == null || newFileHandleList.Count == 0;

            if (!nullOldFlag && !nullNewFlag)
            {
                // Except keeps the new handles that are absent from old, without duplicates and in
                // new-list order; old {A,B} and new {B,C} give {C}. If either list is null or
                // empty the result stays empty, so an empty old drawing reports nothing added.
                listHandleNewly=newFileHandleList.Except(oldFileHandleList).ToList();
            }

            return listHandleNewly;
        }

        public static DataTable GetAddingHandleDataTable(List<Handle> oldFileHandleList, List<Handle> newFileHandleList,
            DataTable oldFileHandleDataTable, DataTable newFileHandleDataTable)
        {
            var dtCompareEntityClassifyAdding=new DataTable();
            dtCompareEntityClassifyAdding.Columns.Add("EntityHandle", typeof(Handle));
            dtCompareEntityClassifyAdding.Columns.Add("EntityObjectId", typeof(ObjectId));
            dtCompareEntityClassifyAdding.Columns.Add("WorkingEntity", typeof(Entity));

            var listHandleNewly = GetAddingHandleList(oldFileHandleList, newFileHandleList);
            foreach (var handle in listHandleNewly)
            {
                // Each added handle scans every row of the new table, so the cost grows with both
                // counts. The table must have an EntityHandle column holding Handle values, or the
                // cast throws.
                foreach (DataRow dr in newFileHandleDataTable.Rows)
                {
                    var currentHandle = (Handle) dr["EntityHandle"];
                    if (handle==currentHandle)
                    {
                        // ImportRow copies the row values into the result table and leaves the
                        // source table unchanged.
                        dtCompareEntityClassifyAdding.ImportRow(dr);
                    }
                }
            }

            return dtCompareEntityClassifyAdding;
        }
    }
}
