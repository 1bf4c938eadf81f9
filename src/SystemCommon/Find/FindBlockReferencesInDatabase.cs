/*
 * Finds block references on a named layer that also carry a named XData entry. Both overloads
 * first collect candidate ids through FindBlockRefrencesInLayer. They then open each id as an
 * Entity and test it with ContainsXData, keeping the scan order. One overload works inside a
 * transaction the caller owns, and the other opens and commits its own.
 */
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.Find
{
    public class FindBlockReferencesInDatabase
    {
        /// <summary>
        /// Both the layer scan and the XData checks run in the caller's transaction, so the caller
        /// must keep it open and commit or dispose it afterwards.
        /// </summary>
        public static ObjectIdCollection ByTransactionAndDatabase(Transaction trans, Database myDatabase, string layerName, string xdataName)
        {
            ObjectIdCollection objectIdCollection = new ObjectIdCollection();

            ObjectIdCollection objIdCollection = FindBlockRefrencesInLayer.ByTransactionAndDatabase(trans, myDatabase, layerName);
            foreach (ObjectId id in objIdCollection)
            {
                if (id.IsNull == false)
                {
                    Entity entity = trans.GetObject(id, OpenMode.ForRead) as Entity;
                    if (entity != null)
                    {
                        // A reference is kept only if it carries XData under the "CylariaXData"
                        // application with the given name.
                        if (CKB.DotNet.ZwCAD.CSharpLib.Extention.AcadXData.ContainsXData(entity, "CylariaXData", xdataName))
                        {
                            objectIdCollection.Add(id);
                        }
                    }

                }
            }
            return objectIdCollection;
        }

        public static ObjectIdCollection ByDatabase(Database myDatabase, string layerName, string xdataName)
        {
            ObjectIdCollection objectIdCollection = new ObjectIdCollection();

            // The layer scan opens and commits its own transaction before the one below starts, so
            // the ids are gathered and checked in two separate transactions.
            ObjectIdCollection objIdCollection = FindBlockRefrencesInLayer.ByDatabase(myDatabase, layerName);
            using (Transaction trans = myDatabase.TransactionManager.StartTransaction())
            {
                foreach (ObjectId id in objIdCollection)
                {
                    if (id.IsNull == false)
                    {
                        Entity entity = trans.GetObject(id, OpenMode.ForRead) as Entity;
                        if (entity != null)
                        {
                            if (CKB.DotNet.ZwCAD.CSharpLib.Extention.AcadXData.ContainsXData(entity, "CylariaXData", xdataName))
                            {
                                objectIdCollection.Add(id);
                            }
                        }

                    }
                }
                // Commit only ends the transaction, since every object was opened ForRead.
                trans.Commit();
            }

            return objectIdCollection;
        }
    }
}
