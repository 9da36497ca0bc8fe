/*
 * Resolves dotted paths such as "Device.A.B" against a tree of tag definitions, and reads, writes
 * or removes the matching values in an EDFTagListItem tree. The definitions are loaded lazily into
 * the shared static Device and Classes, either from a given XML file or from an embedded resource.
 * Definition lookup moves from class to class through TagClassType. Value access goes through
 * GetSubTagValueRef, whose Update mode decides whether missing steps are created, reported as
 * null, or the last node removed.
 */
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using LandeTec;
using System;

namespace MCXShape {

	public class NormalizedDeviceServices {

		/// <summary>
		/// Root for paths that start with "device". It is the first loaded definition, or a blank
		/// definition if loading failed.
		/// </summary>
		static public TNormalizedDeviceTagDef Device = null;

		/// <summary>
		/// Holds all top-level definitions, Device included, and is where TagClassType names are
		/// looked up. It stays null until the first load.
		/// </summary>
		static public List<TNormalizedDeviceTagDef> Classes = null;

		/// <summary>
		/// If nothing usable was read, it sets Classes to an empty list and Device to a blank
		/// definition and returns false. Later lookups then find nothing instead of hitting null.
		/// </summary>
		static internal bool LoadTagDefinition(string cFileName) {		
			TNormalizedDeviceTagDef TagRoots;
			if (cFileName!=null)
				TagRoots = Utils.LoadXMLParams<TNormalizedDeviceTagDef>(cFileName);
			else {
				StringReader sr=new StringReader(MCXShape.Properties.Resources.NormalizedDeviceDef);
				TagRoots=(TNormalizedDeviceTagDef)Utils.LoadXMLParams(sr, new TNormalizedDeviceTagDef());
			}
			if (TagRoots==null || TagRoots.SubTags==null || TagRoots.SubTags.Count<1) {
				Classes=new List<TNormalizedDeviceTagDef>();
				Device=new TNormalizedDeviceTagDef();
				return false;
			}
			Device=TagRoots.SubTags[0];
			Classes=TagRoots.SubTags;
			// Parent is not serialized, so it is rebuilt here, but only for Device's subtree.
			// Device itself keeps a null Parent.
			TNormalizedDeviceTagDef.UpdateParent(Device, Device.SubTags);
			return true;
		}

		//"Device" root or "Device.
		public static TNormalizedDeviceTagDef GetTagDefinition(string cTag) {
			if (Classes==null) GetClassDefinition(null); //load from file
			// Only the root word is matched case-insensitively; every later segment must equal
			// TagName exactly.
			if (cTag.ToLower()=="device" || cTag.ToLower().StartsWith("device.")) {
				TNormalizedDeviceTagDef x=Device;
				string[] path=cTag.Split('.');
				for (int i=1; i<path.Length; i++) {
					// Members come from the class named by the current node's TagClassType, not
					// from the node's own SubTags.
					x=GetClassDefinition(x.TagClassType);
					if (x==null || x.SubTags==null) return null;
					TNormalizedDeviceTagDef search=x.SubTags.Find(delegate(TNormalizedDeviceTagDef A) {
						return A.TagName==path[i];
					} );
					if (search==null) return null;
					// An array tag takes the next segment as an index without checking it. If more
					// segments follow, a temporary node holding only the element class feeds the
					// next step, so "Device.Inputs.3.Value" finds Value in the class of Inputs.
					// IsArray is not read from XML.
					if (search.IsArray) {
						i++;
						if (i<path.Length) {
							x=new TNormalizedDeviceTagDef();
							x.TagClassType=search.TagClassType;
						} 
						else x=search;
					} else {
						x=search;
					}
				}
				return x;
			}
			else return null; //not managed
		}

		public static TNormalizedDeviceTagDef GetClassDefinition(string cClass) {
			if (Classes==null) { //load from file
				LoadTagDefinition(null);
			}
			if (string.IsNullOrEmpty(cClass)) return null;
			TNormalizedDeviceTagDef d=Classes.Find(delegate(TNormalizedDeviceTagDef x) {
						 return x.TagName==cClass;
					});
			return d;
		}

		public const bool CreateEmptyItems=false;

		public class TNormalizedDeviceTagDef {
			public string TagName;
			public string TagDescr;
			public string TagDetailedDescr;
			public string TagClassType;
			public List<TNormalizedDeviceTagDef> SubTags;
			public int ApplyToCategory=0;
			[XmlIgnore]
			TNormalizedDeviceTagDef Parent;

			public string LinkedDeviceSpecificTag;
			public string LinkedXmlNameTag;
			public string LinkedVariableName;

			[XmlIgnore]
			public bool IsArray = false;
			string FullTagName {
				get {
					return (Parent!=null? Parent.FullTagName+"." : "") + TagName;
				}
			}
			public override string ToString() {
				return TagName;
			}

			internal static void UpdateParent(TNormalizedDeviceTagDef p, List<TNormalizedDeviceTagDef> SubTags) {
				if (SubTags!=null) {
					foreach (TNormalizedDeviceTagDef x in SubTags) {
						x.Parent=p;
						UpdateParent(x, x.SubTags);
					}
				}
			}
			public TNormalizedDeviceTagDef GetSubTagByName(string cName) {
				if (SubTags==null) return null;
				return SubTags.Find(delegate(TNormalizedDeviceTagDef x) {
						 return x.TagName==cName;
					});
			}

			/// <summary>
			/// Parent is linked right away, so NormalizedLinkPath works on the new tag without a
			/// call to UpdateParent.
			/// </summary>
			public TNormalizedDeviceTagDef CreateTag(string cTag, string cType="SingleVarRef", bool array=false) {
				TNormalizedDeviceTagDef c=new TNormalizedDeviceTagDef();
				c.TagName=cTag;
				c.TagClassType=cType;
				c.IsArray=array;
				c.Parent=this;
				if (SubTags==null) SubTags=new List<TNormalizedDeviceTagDef>();
				SubTags.Add(c);
				return c;
			}

			[XmlIgnore]
			public string NormalizedLinkPath {
				get {
					// Nodes with fewer than three ancestors start the path with "[1]", and deeper
					// nodes extend their parent's path. With ancestors Device, A and B, a plain
					// node C gives "B[1]/C[1]". It gives "B[1][C]" if B is an array, and "B[1]/C"
					// if C is one.
					if (Parent==null || Parent.Parent==null || Parent.Parent.Parent==null) { //it's Device[1]
						return TagName+"[1]";
					} else {
						if (Parent.IsArray) {
							return Parent.NormalizedLinkPath+"["+TagName+"]";
						}
						else
						if (IsArray) {
							return Parent.NormalizedLinkPath+"/"+TagName;
						}
						else return Parent.NormalizedLinkPath+"/"+TagName+"[1]";
					}
				}
			}

		}

		public static string GetTagValue(MCXShapeData mcxdata, string cTagName, string cDefault) {
			// Description text comes first from the value's AlternateDescr, then from the
			// definition's TagDescr, then from the last path segment. So "Device.Temp.Description"
			// can fall back to "Temp".
			if (cTagName.EndsWith(".Description")) {
				string s=cTagName.Substring(0, cTagName.Length-".Description".Length);
				EDFTagListItem h=GetSubTagValueRef(mcxdata.GatewayData.NormalizedDevice, s);
				if (h!=null) {
					if (!string.IsNullOrEmpty(h.AlternateDescr)) 
						return h.AlternateDescr;
				}
				TNormalizedDeviceTagDef x=NormalizedDeviceServices.GetTagDefinition(s);
				if (x!=null && x.TagDescr!=null) return x.TagDescr;
				int p=s.LastIndexOf(".");
				if (p<0) return s;
				return s.Substring(p+1);
			} else {
				EDFTagListItem yy=GetSubTagValueRef(mcxdata.GatewayData.NormalizedDevice, cTagName);
				if (yy==null) return cDefault;
				return yy.VarList;
			}
		}

		public static void SetTagValue(MCXShapeData mcxdata, string cTagName, string cValue) {
			// Description writes reach only a node that already exists; no path is created for
			// them.
			if (cTagName.EndsWith(".Description")) {
				string s=cTagName.Substring(0, cTagName.Length-".Description".Length);
				EDFTagListItem h=GetSubTagValueRef(mcxdata.GatewayData.NormalizedDevice, s);
				if (h!=null) 
					h.AlternateDescr=cValue;				
			} else {
				EDFTagListItem nrm=null;
				// A non-empty value creates any missing nodes (Update 1) before storing, while a
				// null or empty value deletes the node instead.
				if (!string.IsNullOrEmpty(cValue)) {
					nrm=GetSubTagValueRef(mcxdata.GatewayData.NormalizedDevice, cTagName, cValue!=""? 1 : 0);
					if (nrm!=null) {
						nrm.VarList=cValue;
					}
				}
				else RemoveTagValue(mcxdata, cTagName);
			}
		}

		public static void RemoveTagValue(MCXShapeData mcxdata, string cTagName) {
			if (cTagName.EndsWith(".Description")) {
				SetTagValue(mcxdata, cTagName, null);
			} else GetSubTagValueRef(mcxdata.GatewayData.NormalizedDevice, cTagName, -1);
		}

		public static EDFTagListItem GetSubTagValueRef(EDFTagListItem Root, string cSubTagName) {
			return GetSubTagValueRef(Root, cSubTagName, 0);
		}

		/// <summary>
		/// Handles one dotted segment per call. Update 0 only looks up, 1 adds missing nodes, and
		/// -1 removes the last segment's node and returns null. With -1, nothing is removed if any
		/// step is missing, and an empty name returns Root itself.
		/// </summary>
		protected static EDFTagListItem GetSubTagValueRef(EDFTagListItem Root, string cSubTagName, int Update) {
			if (string.IsNullOrEmpty(cSubTagName)) return Root;
			if (Root==null) return null;
			string cSearch;
			int cnt=cSubTagName.IndexOf('.');
			if (cnt<0) cSearch=cSubTagName;
			else cSearch=cSubTagName.Substring(0, cnt);
			EDFTagListItem t=null;
			if (Root.SubTags!=null) t=Root.SubTags.Find(delegate(EDFTagListItem x) { return x.TagName==cSearch; });
			// In create mode, a missing "Device" is added under the name "device", unless Root had
			// no SubTags list yet.
			if (t==null && cSearch=="Device" && Root.SubTags!=null) {
				cSearch="device";
				t=Root.SubTags.Find(delegate(EDFTagListItem x) { return x.TagName==cSearch; });
			}
			if (t==null) {
				if (Update==1) {
					if (Root.SubTags==null) Root.SubTags=new List<EDFTagListItem>();
					t=new EDFTagListItem();
					t.TagName=cSearch;
					Root.SubTags.Add(t);
				} else return null;
			} else 
			if (Update==-1 && cnt<0) {
				Root.SubTags.Remove(t);
				return null;
			}
			if (cnt<0) return t;
			return GetSubTagValueRef(t, cSubTagName.Substring(cnt+1), Update);
			
		}
	}
}
