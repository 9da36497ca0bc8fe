/*
 * General helpers shared by the editor: menu visibility, finding the control that opened a context
 * menu, raising a delegate on the thread that owns its target, XML load/save of settings and
 * project objects through XmlSerializer, and folder helpers. The XML helpers run under the
 * invariant culture, so the machine's number format never reaches a file. Loading never throws:
 * a missing or unreadable file gives the default passed by the caller (or null).
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace LandeTec
{
	public static class Utils {
		public static void SetMenuVisibility( ToolStripItem item, bool visible ) {
			item.Visible = visible;
		}

		/// <summary>
		/// Returns the control on which the context menu holding the clicked item was opened, or
		/// null when the item does not belong to a ContextMenuStrip. Items of sub-menus are
		/// followed up to the top-level menu.
		/// </summary>
		public static Control GetContextMenuTarget( object sender ) {
			ToolStripItem item = sender as ToolStripItem;
			if( item == null ) {
				return null;
			}
			while( item.OwnerItem != null ) {
				item = item.OwnerItem;
			}
			ContextMenuStrip menu = item.Owner as ContextMenuStrip;
			if( menu == null ) {
				return null;
			}
			return menu.SourceControl;
		}

		/// <summary>
		/// Calls every handler of the delegate with args. A handler whose target is a control
		/// created on another thread is run on that control's thread. A null delegate (no
		/// subscribers) does nothing.
		/// </summary>
		public static void CallDelegateThreadSafe( Delegate method, object[] args ) {
			if( method == null ) {
				return;
			}
			foreach( Delegate handler in method.GetInvocationList() ) {
				ISynchronizeInvoke target = handler.Target as ISynchronizeInvoke;
				if( target != null && target.InvokeRequired ) {
					target.Invoke( handler, args );
				} else {
					handler.DynamicInvoke( args );
				}
			}
		}

		/// <summary>
		/// Writes obj as indented UTF-8 XML. The text is built in memory first, so a failing
		/// serialization leaves an existing file untouched. Returns 0 on success, -1 on error.
		/// </summary>
		public static int SaveXMLParams( string cFileName, object obj ) {
			CultureInfo ci = Thread.CurrentThread.CurrentCulture;
			try {
				Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
				XmlSerializer serializer = new XmlSerializer( obj.GetType() );
				using( MemoryStream ms = new MemoryStream() ) {
					using( StreamWriter sw = new StreamWriter( ms, new UTF8Encoding( true ) ) ) {
						serializer.Serialize( sw, obj );
					}
					File.WriteAllBytes( cFileName, ms.ToArray() );
				}
				return 0;
			} catch( Exception ) {
				return -1;
			} finally {
				Thread.CurrentThread.CurrentCulture = ci;
			}
		}

		/// <summary>
		/// Reads a T from the XML file; a missing or unreadable file gives dflt.
		/// </summary>
		public static T LoadXMLParams<T>( string cFileName, T dflt ) {
			if( !File.Exists( cFileName ) ) {
				return dflt;
			}
			try {
				using( StreamReader sr = new StreamReader( cFileName, true ) ) {
					return (T)Deserialize( typeof( T ), sr );
				}
			} catch( Exception ) {
				return dflt;
			}
		}

		/// <summary>
		/// Reads a T from the XML file; a missing or unreadable file gives default(T) (null).
		/// </summary>
		public static T LoadXMLParams<T>( string cFileName ) {
			return LoadXMLParams<T>( cFileName, default( T ) );
		}

		/// <summary>
		/// Reads an object of dflt's type from the reader; unreadable text gives dflt.
		/// </summary>
		public static object LoadXMLParams( TextReader reader, object dflt ) {
			try {
				return Deserialize( dflt.GetType(), reader );
			} catch( Exception ) {
				return dflt;
			}
		}

		/// <summary>
		/// Returns obj as XML text, or null when it cannot be serialized.
		/// </summary>
		public static string SaveXMLParamsToString( object obj ) {
			CultureInfo ci = Thread.CurrentThread.CurrentCulture;
			try {
				Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
				XmlSerializer serializer = new XmlSerializer( obj.GetType() );
				using( StringWriter sw = new StringWriter( CultureInfo.InvariantCulture ) ) {
					serializer.Serialize( sw, obj );
					return sw.ToString();
				}
			} catch( Exception ) {
				return null;
			} finally {
				Thread.CurrentThread.CurrentCulture = ci;
			}
		}

		/// <summary>
		/// Reads a T from XML text; text that is not a T gives dflt.
		/// </summary>
		public static T LoadXMLParamsFromString<T>( string xml, T dflt ) {
			try {
				using( StringReader sr = new StringReader( xml ) ) {
					return (T)Deserialize( typeof( T ), sr );
				}
			} catch( Exception ) {
				return dflt;
			}
		}

		/// <summary>
		/// Creates the folder (and its parents) when it does not exist.
		/// </summary>
		public static void EnsurePathExist( string cPath ) {
			Directory.CreateDirectory( cPath );
		}

		/// <summary>
		/// Creates the folder that will hold cFilePath; the file itself is not created.
		/// </summary>
		public static void EnsureFilePathExist( string cFilePath ) {
			string cDir = Path.GetDirectoryName( Path.GetFullPath( cFilePath ) );
			Directory.CreateDirectory( cDir );
		}

		/// <summary>
		/// Deletes the folder with everything in it; a missing folder is skipped.
		/// </summary>
		public static void RemoveDirectory( string cPath ) {
			if( Directory.Exists( cPath ) ) {
				Directory.Delete( cPath, true );
			}
		}

		static object Deserialize( Type type, TextReader reader ) {
			CultureInfo ci = Thread.CurrentThread.CurrentCulture;
			try {
				Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
				XmlSerializer serializer = new XmlSerializer( type );
				return serializer.Deserialize( reader );
			} finally {
				Thread.CurrentThread.CurrentCulture = ci;
			}
		}
	}
}
