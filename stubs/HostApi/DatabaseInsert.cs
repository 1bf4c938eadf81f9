// Stand-in for the CAD host's .NET API: Database.Insert, which defines a block from the model space
// of another database (how a drawing file is inserted as a block). Not the host's code.
using System.Collections.Generic;
using System.Linq;

namespace ZwSoft.ZwCAD.DatabaseServices
{
    public partial class Database
    {
        /// <summary>
        /// Defines the block named blockName (redefines it when it exists) with copies of the source's
        /// model-space entities, attribute definitions and XData included. The copies get handles of
        /// this database; block references point at this database's blocks of the same names (copied
        /// when missing), and the layers, linetypes and registered applications the copies name are
        /// added when missing. The source is left as it was.
        /// </summary>
        public ObjectId Insert(string blockName, Database dataBase, bool preserveSourceDatabase) =>
            CopyBlock(dataBase, (BlockTableRecord)dataBase.Find(dataBase.ModelSpaceHandle), blockName, true);

        private ObjectId CopyBlock(Database source, BlockTableRecord from, string name, bool redefine)
        {
            var blockTable = (BlockTable)Find(BlockTableHandle);
            BlockTableRecord block;
            if (blockTable.Has(name))
            {
                block = (BlockTableRecord)blockTable[name].Resolve();
                if (!redefine) return block.ObjectId;
                foreach (Entity old in block.Entities.ToList()) old.Erase();
            }
            else
            {
                block = new BlockTableRecord { Name = name, Origin = from.Origin };
                blockTable.Add(block);
            }
            foreach (Entity entity in from.Entities)
            {
                var copy = (Entity)entity.Clone();
                CopySymbols(source, entity);
                if (entity is BlockReference reference)
                {
                    var referenceCopy = (BlockReference)copy;
                    var used = (BlockTableRecord)reference.BlockTableRecord.Resolve();
                    referenceCopy.BlockTableRecord = CopyBlock(source, used, used.Name, false);
                    referenceCopy.AttributeHandles = new List<long>();
                    block.AppendEntity(referenceCopy);
                    foreach (ObjectId attributeId in reference.AttributeCollection)
                    {
                        var attribute = (AttributeReference)attributeId.Resolve();
                        CopySymbols(source, attribute);
                        referenceCopy.AttributeCollection.AppendAttribute((AttributeReference)attribute.Clone());
                    }
                }
                else
                {
                    block.AppendEntity(copy);
                }
            }
            return block.ObjectId;
        }

        /// <summary>Adds the layer, linetype and registered applications the entity names, from the source, when this database lacks them.</summary>
        private void CopySymbols(Database source, Entity entity)
        {
            CopyRecord(source, source.LayerTableHandle, LayerTableHandle, entity.Layer);
            CopyRecord(source, source.LinetypeTableHandle, LinetypeTableHandle, entity.Linetype);
            foreach (TypedValue tv in entity.XData?.AsArray() ?? new TypedValue[0])
                if (tv.TypeCode == (int)DxfCode.ExtendedDataRegAppName) CopyRecord(source, source.RegAppTableHandle, RegAppTableHandle, (string)tv.Value);
        }

        private void CopyRecord(Database source, long sourceTable, long targetTable, string name)
        {
            var from = (SymbolTable)source.Find(sourceTable);
            var to = (SymbolTable)Find(targetTable);
            if (!to.Has(name) && from.Has(name)) to.Add((SymbolTableRecord)from[name].Resolve().Clone());
        }
    }
}
