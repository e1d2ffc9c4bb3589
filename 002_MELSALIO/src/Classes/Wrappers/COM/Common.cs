/*
 * Resolves a COM ProgID string to its class ID, returned as a hyphenated GUID string without
 * braces.
 */
using System;
using System.Runtime.InteropServices;

namespace MELSALIO.Classes.Wrappers.COM {
	// Поддержка COM
	public class Common {
		// Получить ClsID компонента по его ProgId
		public static string GetClsidFromProgId( string strProgid ) {
			ProgIdAttribute a = new ProgIdAttribute( strProgid );
			if ( a == null || null == a.Value || 0 == a.Value.Length )
				throw new System.ArgumentException( "The specified type must define a ComProgId attribute.", "type" );
			// Passing true makes an unregistered ProgID throw instead of returning null.
			Type tp = Type.GetTypeFromProgID( a.Value, true );
			return tp.GUID.ToString( "D" );
		}
	}
}
