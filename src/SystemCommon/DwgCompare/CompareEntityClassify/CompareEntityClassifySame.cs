/*
 * Finds handles that occur in both drawings and copies their rows from the new drawing's handle
 * table into a fresh table with the same three columns.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZwSoft.ZwCAD.DatabaseServices;
using DataTable = System.Data.DataTable;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgCompare.CompareEntityClassify
{
    class CompareEntityClassifySame
    {
        public static List<Handle> GetSameHandleList(List<Handle> oldFileHandleList, List<Handle> newFileHandleList)
        {
            var sameListHandle = new List<Handle>();
            var nullOldFlag = oldFileHandleList == null || oldFileHandleList.Count == 0;
            var nullNewFlag = newFileHandleList == null || newFileHandleList.Count == 0;

            if (!nullOldFlag && !nullNewFlag)
            {
                // Intersect keeps the handles found in both lists, once each and in old-list
                // order; old {A,B} and new {B,C} give {B}. A null or empty list on either side
                // leaves the result empty.
                sameListHandle=oldFileHandleList.Intersect(newFileHandleList).ToList();
            }

            return sameListHandle;
        }

        public static DataTable GetSameHandleDataTable(List<Handle> oldFileHandleList, List<Handle> newFileHandleList,
            DataTable oldFileHandleDataTable, DataTable newFileHandleDataTable)
        {
            var dtCompareEntityClassifySame=new DataTable();
            dtCompareEntityClassifySame.Columns.Add("EntityHandle", typeof(Handle));
            dtCompareEntityClassifySame.Columns.Add("EntityObjectId", typeof(ObjectId));
            dtCompareEntityClassifySame.Columns.Add("WorkingEntity", typeof(Entity));

            var listHandleSame=GetSameHandleList(oldFileHandleList,newFileHandleList);
            foreach (var handle in listHandleSame)
            {
                // Matching rows are taken from the new table, so the ObjectId and Entity in the
                // result refer to the new database, not the old one. Each handle scans every row.
                foreach (DataRow dr in newFileHandleDataTable.Rows)
                {
                    var currentHandle = (Handle)dr["EntityHandle"];
                    if (handle == currentHandle)
                    {
                        // ImportRow copies the row values; if the new table held two rows with the
                        // same handle, both would be copied.
                        dtCompareEntityClassifySame.ImportRow(dr);
                    }
                }
            }

            return dtCompareEntityClassifySame;
        }
    }
}
