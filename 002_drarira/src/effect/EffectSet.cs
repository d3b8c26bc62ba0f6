/*
 * Describes a reusable group of effects, each entry pairing a prototype GameEffect with its
 * EffectData, and creates running effects from that group. Sets are written to XML by
 * XmlSerializer. They are read back by a hand-written reader that walks the document by position
 * and fills public fields by reflection. copy duplicates an EffectData through binary
 * serialization.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using System.IO;
using System.Reflection;

namespace drarira.effect
{
    [Serializable]
    public class EffectSet
    {
        public string name;

        public List<EffectSetData> effectSetDataList = new List<EffectSetData>();

        /// <summary>
        /// Calls create on each entry's prototype with that entry's data, and the returned array
        /// keeps the entry order.
        /// </summary>
        public GameEffect[] create(string name, float x, float y, float z, Vector3 d, Vector3 rotate, util.GamePosition target)
        {
            GameEffect[] ret = new GameEffect[effectSetDataList.Count];
            int i = 0;
            foreach (EffectSetData esd in effectSetDataList)
            {
                GameEffect ret_i = esd.instance.create(esd, x, y, z, d, rotate, target);
                ret[i] = ret_i;
                i++;
            }
            return ret;
        }

        public void add(GameEffect instance, EffectData data)
        {
            EffectSetData esd = new EffectSetData();
            esd.instance = instance;
            esd.data = data;
            effectSetDataList.Add(esd);
        }

        public static void save(EffectSet es, string path)
        {
            // Data subclasses have to be listed so that XmlSerializer can write them and tag each
            // data element with its concrete type, which readEffectSetData relies on.
            Type[] extraTypes ={
            typeof(ParticleEffectData),
            typeof(RingEffectData),
            typeof(RayEffectData),
            typeof(BallEffectData),
            typeof(ThunderEffectData)};

            XmlSerializer serializer = new XmlSerializer(
                typeof(EffectSet), extraTypes);

            // FileMode.Create overwrites any existing file at path.
            FileStream fs = new FileStream(path, FileMode.Create);
            serializer.Serialize(fs, es);
            fs.Close();
        }

        /// <summary>
        /// Returns null on any failure, from a missing file to an unknown data class or a number
        /// that does not parse.
        /// </summary>
        public static EffectSet load(string path)
        {
            try
            {
                FileStream fs = new FileStream(path, FileMode.Open);
                XmlDocument doc = new XmlDocument();
                // With no resolver, external DTDs or entities referenced by the file are not
                // fetched.
                doc.XmlResolver = null;
                doc.Load(fs);

                // Reads by position. Document child 1 is taken as the root, after the XML
                // declaration at child 0. The root's first child holds the name text and its
                // second child holds the entry list. Entries get data only, so their instance
                // stays null.
                EffectSet ret = new EffectSet();

                //名前の設定
                ret.name = doc.ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(0).Value;

                //各EffectSetDataの設定
                XmlNodeList nodeList = doc.ChildNodes.Item(1).ChildNodes.Item(1).ChildNodes;

                for (int i = 0; i < nodeList.Count; i++)
                {
                    EffectSetData data = new EffectSetData();
                    // The first child of each entry element is its data element.
                    data.data = readEffectSetData(nodeList.Item(i).ChildNodes.Item(0));
                    ret.effectSetDataList.Add(data);
                }
                fs.Close();
                return ret;
            }
            catch
            {
                return null;
            }
        }

        private static EffectData readEffectSetData(XmlNode setDataNode)
        {
            // The first attribute is the type attribute the serializer writes for a subclass. It
            // is resolved as a class in the drarira.effect namespace and built with its
            // parameterless constructor.
            string dataName = setDataNode.Attributes[0].Value;

            // A name without an assembly is looked up in the calling assembly and the core
            // library, so the data classes must be defined there.
            Type dataClass = Type.GetType("drarira.effect." + dataName);

            object dataInstance = dataClass.InvokeMember(null,
                                    BindingFlags.CreateInstance, null, null, new object[0]);

            EffectData d = (EffectData)dataInstance;

            for (int i = 0; i < setDataNode.ChildNodes.Count; i++)
            {
                setField(setDataNode.ChildNodes.Item(i), dataInstance, dataClass);
            }
            return d;
        }

        /// <summary>
        /// Matches the element name against the public instance fields of classType and parses the
        /// element text according to the field's type name. Elements that match no field are
        /// skipped.
        /// </summary>
        private static void setField(XmlNode node, object instance, Type classType)
        {
            string fieldName = "";
            string fieldType = "";
            bool flag = false;

            FieldInfo[] fInfos = classType.GetFields(BindingFlags.Instance | BindingFlags.Public);
            foreach (FieldInfo fInfo in fInfos)
            {
                if (node.Name == fInfo.Name)
                {
                    fieldName = fInfo.Name;
                    fieldType = fInfo.FieldType.Name;
                    flag = true;
                    break;
                }
            }

            if (flag)
            {
                object value = null;
                if (fieldType == "Int32")
                {
                    value = Int32.Parse(node.ChildNodes.Item(0).Value);
                }
                else if (fieldType == "StateValue")
                {
                    // A StateValue field is rebuilt by applying setField to each of its child
                    // elements.
                    StateValue sv = new StateValue();
                    for (int i = 0; i < node.ChildNodes.Count; i++)
                    {
                        setField(node.ChildNodes.Item(i), sv, sv.GetType());
                    }
                    value = sv;
                }
                else if (fieldType == "Boolean")
                {
                    // True only for the exact text "true", so "1" or "True" read as false.
                    value = (node.ChildNodes.Item(0).Value == "true");
                }
                else if (fieldType == "String")
                {
                    value = node.ChildNodes.Item(0).Value;
                }
                else if (fieldType == "Single")
                {
                    // XmlConvert parses independently of the current culture, matching how
                    // XmlSerializer writes floats.
                    value = XmlConvert.ToSingle(node.ChildNodes.Item(0).Value);
                }

                classType.InvokeMember(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.SetField,
                    null, instance, new object[] { value });
            }
        }

        /// <summary>
        /// Serializing into memory and reading the result back gives a deep copy. This only works
        /// if every type reachable from data is [Serializable].
        /// </summary>
        public static EffectData copy(EffectData data)
        {
            MemoryStream ms = new MemoryStream();
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(ms, data);
            ms.Seek(0, SeekOrigin.Begin);
            EffectData ret = (EffectData)formatter.Deserialize(ms);
            return ret;
        }
    }

    [Serializable]
    public class EffectSetData
    {
        /// <summary>
        /// Not written to XML, so sets read by load have no prototype here.
        /// </summary>
        [XmlIgnore]
        public GameEffect instance;

        // GameEffectのデータ
        public EffectData data;
    }
}
