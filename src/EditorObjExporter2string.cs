using System.IO;
using UnityEngine;

// Writes the session cache: the model as OBJ text in path + ".dxmd", which Example2 reads back
// through ObjReader.
public class EditorObjExporter2string {

	public static void ExportWholeSelectionToSingle(GameObject go, string path) {
		File.WriteAllText(path + ".dxmd", EditorObjExporter2.ModelToString(go));
	}
}
