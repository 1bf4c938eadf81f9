// Stand-in for the maker's helper library (CKB), written from its callers: objects kept under a
// key in an object's extension dictionary, on the host API. Not the maker's code.
using ZwSoft.ZwCAD.DatabaseServices;

namespace CKB.DotNet.ZwCAD.CSharpLib.CadDictionary
{
    public static class AcadExtensionDictionary
    {
        /// <summary>The id of the object under the key in the object's extension dictionary, or ObjectId.Null when there is none.</summary>
        public static ObjectId DBObjectExisitsInExtensionDictionary(Transaction trans, ObjectId id, string key)
        {
            DBObject obj = trans.GetObject(id, OpenMode.ForRead);
            if (obj.ExtensionDictionary.IsNull) return ObjectId.Null;
            DBDictionary dict = (DBDictionary)trans.GetObject(obj.ExtensionDictionary, OpenMode.ForRead);
            return dict.Contains(key) ? dict.GetAt(key) : ObjectId.Null;
        }

        /// <summary>Puts the object under the key in the object's extension dictionary (made when missing), in place of any object there.</summary>
        public static ObjectId AddDBObjectToExtensionDictionary(Transaction trans, ObjectId id, DBObject value, string key)
        {
            DBObject obj = trans.GetObject(id, OpenMode.ForWrite);
            if (obj.ExtensionDictionary.IsNull) obj.CreateExtensionDictionary();
            DBDictionary dict = (DBDictionary)trans.GetObject(obj.ExtensionDictionary, OpenMode.ForWrite);
            bool created = value.ObjectId.IsNull;
            ObjectId valueId = dict.SetAt(key, value);
            if (created) trans.AddNewlyCreatedDBObject(value, true);
            return valueId;
        }
    }
}
