/*
 * Keeps a process-wide table of named counters and turns it into a statistics tree with three
 * top-level branches, whose branch and leaf nodes carry a display name, a count, child nodes and
 * an array of search conditions. Counts enter the table through Increase or Load. They are cleared
 * by Reset and at the start of Load, and they leave through Save in the same byte layout that Load
 * reads back. Retrieve calls the three branch getters. Each branch getter calls its child getters
 * in a fixed order, adds up their counts, and lets a stored total under the group's own key
 * replace that sum. Each getter builds its conditions array on its first call, most of them from
 * the display labels of the protocol's known values, and keeps it in a static field for every
 * later call, while counts are read from the table anew on each call.
 */
using System;
using System.IO;
using System.Resources;
using System.Text;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	/// <summary>
	/// Every member is static, so the whole program shares one counter table and one set of cached
	/// condition arrays. Reset, Load and Increase change only the counter table, never the cached
	/// arrays, so conditions built from the first protocol object stay in place for the life of the
	/// process.
	/// </summary>
	public class Statistics
	{
		/// <summary>
		/// Counter table keyed by strings such as "TLP", "SC_Cpl" or "Power Management". Every read
		/// in this class unboxes a value with an (int) cast, and Save writes each value as four
		/// bytes. The getters look up keys that sometimes differ from the node names they show, as
		/// with key "SC_Cpl" for node "SC".
		/// </summary>
		private static SafeHash StatisticMem = new SafeHash(0);

        /// <summary>
        /// Empties the counter table, so every getter reports 0 until counts are added again. The
        /// cached search conditions are left as they are, so the next Retrieve still uses
        /// conditions built earlier.
        /// </summary>
        public static void Reset()
        {
            StatisticMem.Clear();
        }

        /// <summary>
        /// Writes the whole table as a 2-byte entry count followed, for each entry, by a 1-byte
        /// name length, the name in ASCII and the count as a 4-byte int. For example, a table
        /// holding only "Ack" = 5 on a little-endian machine produces 01 00, then 03, then the
        /// three ASCII bytes of "Ack", then 05 00 00 00.
        /// </summary>
        public static void Save(Stream writer)
        {
            // The count header comes before any entry so that Load knows how many entries follow.
            // BitConverter uses the machine's byte order here and for the 4-byte counts below, so
            // the layout matches Load on a machine of the same byte order.
            byte[] num_byte = BitConverter.GetBytes((ushort)StatisticMem.Keys.Count);
            writer.Write(num_byte, 0, 2);
            // Entries are written in whatever order the table's Keys collection yields them. Load
            // stores each entry by its name, so it does not depend on that order.
            foreach (string name in StatisticMem.Keys)
            {
                // The length byte precedes the name so that Load reads exactly that many bytes.
                // ASCII encoding yields one byte per character, so the number of bytes written
                // equals name.Length.
                writer.WriteByte((byte)name.Length);
                writer.Write(System.Text.Encoding.ASCII.GetBytes(name), 0, name.Length);
                // The stored value is unboxed as int and written as exactly four bytes, which is
                // the width Load reads back with ToInt32.
                writer.Write(BitConverter.GetBytes((int)StatisticMem[name]), 0, 4);
            }
        }

        /// <summary>
        /// Reads the layout written by Save and replaces the whole counter table with it. The
        /// cached condition arrays are not touched, so only the counts change.
        /// </summary>
        public static void Load(Stream reader)
        {
            // Clearing first means that a counter absent from the stream reads as 0 afterwards,
            // rather than keeping its value from before the load.
            StatisticMem.Clear();

            // A single 256-byte buffer serves all three reads. It holds any name, because the name
            // length comes from one byte (at most 255), and its start is reused for the 2-byte
            // header and each 4-byte count.
            byte[] buffer = new byte[256];
            // The first two bytes are the entry count written by Save. They land at the start of
            // the shared buffer and are decoded at once, before the buffer is reused.
            reader.Read(buffer, 0, 2);
            ushort num = BitConverter.ToUInt16(buffer, 0);
            // For a header of 01 00 on a little-endian machine, num is 1, and the loop reads one
            // length byte, one name and one 4-byte count.
            for (int i = 0; i < num; i++)
            {
                // The length byte comes straight from the stream and tells how many of the
                // following bytes form the name.
                int name_len = reader.ReadByte();
                reader.Read(buffer, 0, name_len);
                // Decodes only the name_len bytes just read, so older data that remains further
                // along in the buffer is ignored.
                string name = System.Text.Encoding.ASCII.GetString(buffer, 0, name_len);
                reader.Read(buffer, 0, 4);
                // The four count bytes overwrite the start of the buffer and are converted with
                // ToInt32 from offset 0, mirroring the four-byte write in Save.
                StatisticMem[name] = BitConverter.ToInt32(buffer, 0);
            }
        }

        /// <summary>
        /// Adds one to the named counter by reading it, unboxing it as int and storing the sum
        /// back. For the new count to show up in Retrieve, the name must be the table key that a
        /// getter reads, such as "SC_Cpl" rather than the node name "SC", or "Power Management"
        /// with its space.
        /// </summary>
        public static void Increase(string name)
        {
            StatisticMem[name] = (int)StatisticMem[name] + 1;
        }


        /// <summary>
        /// Cached condition array for the MemRd node. It stays null until the first MemRd_Get call
        /// and is then reused by every later call, even when a different protocol object is passed.
        /// </summary>
        static ProtocolInterface.SearchConditions[] MemRd_Conds = null;
        /// <summary>
        /// Returns a leaf node named "MemRd" whose count is the stored "MemRd" counter, or 0 when
        /// the table has no such key. Its conditions come from the "Type" known value labelled
        /// "Memory Read".
        /// </summary>
        static ProtocolWrapper.StatisticStruct MemRd_Get(ProtocolInterface proto)
        {
            // A new node is created on every call, so the count reflects the table at the time of
            // the call, while only the conditions are cached.
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "MemRd";
            node.Val = 0;
            node.Child = null;

            // The ContainsKey test guards the (int) cast, so a counter that was never stored
            // leaves Val at its initial 0.
            if (StatisticMem.ContainsKey("MemRd"))
                node.Val = (int)StatisticMem["MemRd"];

            // Because of the null test, the build runs once. The first protocol passed in decides
            // these conditions for the rest of the process, and neither Reset nor Load rebuilds
            // them.
            if (MemRd_Conds == null)
            {
                // The condition tests the "Type" field with Equal and Negate = true. If no known
                // value is labelled "Memory Read", the condition keeps these settings but gets no
                // Value or ValueID.
                MemRd_Conds = new ProtocolInterface.SearchConditions[1];
                MemRd_Conds[0] = new ProtocolInterface.SearchConditions();
                MemRd_Conds[0].FieldName = "Type";
                MemRd_Conds[0].Type = ProtocolInterface.SearchType.Equal;
                MemRd_Conds[0].Negate = true;

                // The known values of the protocol's "Type" field are scanned by their display
                // text, so a match depends on the protocol offering exactly the label "Memory
                // Read".
                ProtocolInterface.FieldInformation field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        // The loop does not stop at the first match. If two known values share
                        // this label, the last one scanned sets ValueID and Value.
                        if (kv.ToString() == "Memory Read")
                        {
                            MemRd_Conds[0].ValueID = kv.ID;
                            // A byte-array value is stored as the hex string built by
                            // GlobalFunctions.KnownValueToHexString. Any other value type goes
                            // through its text form into a decimal in the else branch.
                            if (kv.Number is byte[])
                            {
                                MemRd_Conds[0].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                // Parsing the text form lets this branch accept any numeric type.
                                // The decimal is truncated to ulong for Value, and Sign gets
                                // Math.Sign of it: a known value of 4 gives Value 4 and Sign 1,
                                // and a known value of 0 gives Value 0 and Sign 0.
                                decimal number = decimal.Parse(kv.Number.ToString());
                                MemRd_Conds[0].Value = (ulong)number;
                                MemRd_Conds[0].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }
            }

            // The node receives the cached array itself, so every node this method returns shares
            // one array instance, and a change made through one node is seen by all later ones.
            node.FilterCond = MemRd_Conds;

            return node;
        }
        /// <summary>
        /// Cache for the MemRdLk node's conditions, filled on the first MemRdLk_Get call and kept
        /// afterwards.
        /// </summary>
        static ProtocolInterface.SearchConditions[] MemRdLk_Conds = null;
        /// <summary>
        /// Leaf node "MemRdLk", counted from the "MemRdLk" key. Its single condition is built like
        /// MemRd's but matches the known value labelled "Memory Read - Locked".
        /// </summary>
        static ProtocolWrapper.StatisticStruct MemRdLk_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "MemRdLk";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("MemRdLk"))
                node.Val = (int)StatisticMem["MemRdLk"];

            if (MemRdLk_Conds == null)
            {
                MemRdLk_Conds = new ProtocolInterface.SearchConditions[1];
                MemRdLk_Conds[0] = new ProtocolInterface.SearchConditions();
                MemRdLk_Conds[0].FieldName = "Type";
                MemRdLk_Conds[0].Type = ProtocolInterface.SearchType.Equal;
                MemRdLk_Conds[0].Negate = true;

                ProtocolInterface.FieldInformation field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        // The label must equal the whole display text, and string == is
                        // case-sensitive. So "Memory Read - Locked" does not also satisfy the
                        // MemRd test, and the two nodes end up with different known values.
                        if (kv.ToString() == "Memory Read - Locked")
                        {
                            MemRdLk_Conds[0].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                MemRdLk_Conds[0].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                MemRdLk_Conds[0].Value = (ulong)number;
                                MemRdLk_Conds[0].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }
            }

            node.FilterCond = MemRdLk_Conds;

            return node;
        }
        /// <summary>
        /// Cache for the MemWr conditions, null until the first MemWr_Get call.
        /// </summary>
        static ProtocolInterface.SearchConditions[] MemWr_Conds = null;
        /// <summary>
        /// Leaf node "MemWr". Its count comes from the key "MemWr" and its condition from the
        /// "Type" known value labelled "Memory Write"; it is otherwise built as in MemRd_Get.
        /// </summary>
        static ProtocolWrapper.StatisticStruct MemWr_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "MemWr";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("MemWr"))
                node.Val = (int)StatisticMem["MemWr"];

            if (MemWr_Conds == null)
            {
                MemWr_Conds = new ProtocolInterface.SearchConditions[1];
                MemWr_Conds[0] = new ProtocolInterface.SearchConditions();
                MemWr_Conds[0].FieldName = "Type";
                MemWr_Conds[0].Type = ProtocolInterface.SearchType.Equal;
                MemWr_Conds[0].Negate = true;

                ProtocolInterface.FieldInformation field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        if (kv.ToString() == "Memory Write")
                        {
                            // ValueID is copied from the matched entry in both branches, so it
                            // names the same known value whether Value ends up as a hex string or
                            // as a number.
                            MemWr_Conds[0].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                MemWr_Conds[0].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                MemWr_Conds[0].Value = (ulong)number;
                                MemWr_Conds[0].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }
            }

            node.FilterCond = MemWr_Conds;

            return node;
        }
        /// <summary>
        /// Cache for the CfgRd0 conditions, filled once from the first protocol passed in.
        /// </summary>
        static ProtocolInterface.SearchConditions[] CfgRd0_Conds = null;
        /// <summary>
        /// Leaf node "CfgRd0", counted under the key "CfgRd0". Its condition targets the "Type"
        /// label "Config Read Type 0".
        /// </summary>
        static ProtocolWrapper.StatisticStruct CfgRd0_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "CfgRd0";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("CfgRd0"))
                node.Val = (int)StatisticMem["CfgRd0"];

            if (CfgRd0_Conds == null)
            {
                CfgRd0_Conds = new ProtocolInterface.SearchConditions[1];
                CfgRd0_Conds[0] = new ProtocolInterface.SearchConditions();
                CfgRd0_Conds[0].FieldName = "Type";
                CfgRd0_Conds[0].Type = ProtocolInterface.SearchType.Equal;
                CfgRd0_Conds[0].Negate = true;

                ProtocolInterface.FieldInformation field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        if (kv.ToString() == "Config Read Type 0")
                        {
                            CfgRd0_Conds[0].ValueID = kv.ID;
                            // When the matched known value carries a byte array, Value holds the
                            // string from GlobalFunctions.KnownValueToHexString, and Sign is not
                            // assigned on this path.
                            if (kv.Number is byte[])
                            {
                                CfgRd0_Conds[0].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                CfgRd0_Conds[0].Value = (ulong)number;
                                CfgRd0_Conds[0].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }
            }

            node.FilterCond = CfgRd0_Conds;

            return node;
        }
        /// <summary>
        /// Cache for the CfgRd1 conditions, reused after the first CfgRd1_Get call.
        /// </summary>
        static ProtocolInterface.SearchConditions[] CfgRd1_Conds = null;
        /// <summary>
        /// Leaf node "CfgRd1", counted under the key "CfgRd1". Its condition targets the "Type"
        /// label "Config Read Type 1".
        /// </summary>
        static ProtocolWrapper.StatisticStruct CfgRd1_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "CfgRd1";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("CfgRd1"))
                node.Val = (int)StatisticMem["CfgRd1"];

            if (CfgRd1_Conds == null)
            {
                CfgRd1_Conds = new ProtocolInterface.SearchConditions[1];
                CfgRd1_Conds[0] = new ProtocolInterface.SearchConditions();
                CfgRd1_Conds[0].FieldName = "Type";
                CfgRd1_Conds[0].Type = ProtocolInterface.SearchType.Equal;
                CfgRd1_Conds[0].Negate = true;

                ProtocolInterface.FieldInformation field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        if (kv.ToString() == "Config Read Type 1")
                        {
                            CfgRd1_Conds[0].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                CfgRd1_Conds[0].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                // decimal.Parse reads the number's ToString output under the
                                // current culture. For a known value of 12, the text "12" parses
                                // to 12, so Value becomes 12 and Sign becomes 1.
                                decimal number = decimal.Parse(kv.Number.ToString());
                                CfgRd1_Conds[0].Value = (ulong)number;
                                CfgRd1_Conds[0].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }
            }

            node.FilterCond = CfgRd1_Conds;

            return node;
        }
        /// <summary>
        /// Cache for the CfgWr0 conditions.
        /// </summary>
        static ProtocolInterface.SearchConditions[] CfgWr0_Conds = null;
        /// <summary>
        /// Leaf node "CfgWr0", counted under the key "CfgWr0". Its condition targets the "Type"
        /// label "Config Write Type 0".
        /// </summary>
        static ProtocolWrapper.StatisticStruct CfgWr0_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "CfgWr0";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("CfgWr0"))
                node.Val = (int)StatisticMem["CfgWr0"];

            // Once CfgWr0_Conds is set, this block is skipped, and this getter does not consult
            // proto again.
            if (CfgWr0_Conds == null)
            {
                CfgWr0_Conds = new ProtocolInterface.SearchConditions[1];
                CfgWr0_Conds[0] = new ProtocolInterface.SearchConditions();
                CfgWr0_Conds[0].FieldName = "Type";
                CfgWr0_Conds[0].Type = ProtocolInterface.SearchType.Equal;
                CfgWr0_Conds[0].Negate = true;

                ProtocolInterface.FieldInformation field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        if (kv.ToString() == "Config Write Type 0")
                        {
                            CfgWr0_Conds[0].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                CfgWr0_Conds[0].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                CfgWr0_Conds[0].Value = (ulong)number;
                                CfgWr0_Conds[0].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }
            }

            node.FilterCond = CfgWr0_Conds;

            return node;
        }
        /// <summary>
        /// Cache for the CfgWr1 conditions.
        /// </summary>
        static ProtocolInterface.SearchConditions[] CfgWr1_Conds = null;
        /// <summary>
        /// Leaf node "CfgWr1", counted under the key "CfgWr1". Its condition targets the "Type"
        /// label "Config Write Type 1".
        /// </summary>
        static ProtocolWrapper.StatisticStruct CfgWr1_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "CfgWr1";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("CfgWr1"))
                node.Val = (int)StatisticMem["CfgWr1"];

            if (CfgWr1_Conds == null)
            {
                CfgWr1_Conds = new ProtocolInterface.SearchConditions[1];
                CfgWr1_Conds[0] = new ProtocolInterface.SearchConditions();
                CfgWr1_Conds[0].FieldName = "Type";
                CfgWr1_Conds[0].Type = ProtocolInterface.SearchType.Equal;
                CfgWr1_Conds[0].Negate = true;

                // GetFieldType is called only inside the one-time build. Later calls reuse the
                // cached array and never query the field for this node again.
                ProtocolInterface.FieldInformation field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        if (kv.ToString() == "Config Write Type 1")
                        {
                            CfgWr1_Conds[0].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                CfgWr1_Conds[0].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                CfgWr1_Conds[0].Value = (ulong)number;
                                CfgWr1_Conds[0].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }
            }

            node.FilterCond = CfgWr1_Conds;

            return node;
        }
        /// <summary>
        /// Cache for the IORd conditions.
        /// </summary>
        static ProtocolInterface.SearchConditions[] IORd_Conds = null;
        /// <summary>
        /// Leaf node "IORd", counted under the key "IORd". Its condition targets the "Type" label
        /// "I/O Read".
        /// </summary>
        static ProtocolWrapper.StatisticStruct IORd_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "IORd";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("IORd"))
                node.Val = (int)StatisticMem["IORd"];

            if (IORd_Conds == null)
            {
                IORd_Conds = new ProtocolInterface.SearchConditions[1];
                IORd_Conds[0] = new ProtocolInterface.SearchConditions();
                IORd_Conds[0].FieldName = "Type";
                IORd_Conds[0].Type = ProtocolInterface.SearchType.Equal;
                IORd_Conds[0].Negate = true;

                ProtocolInterface.FieldInformation field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        // The slash and spaces are part of the text compared, so the label must be
                        // exactly "I/O Read".
                        if (kv.ToString() == "I/O Read")
                        {
                            IORd_Conds[0].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                IORd_Conds[0].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                IORd_Conds[0].Value = (ulong)number;
                                IORd_Conds[0].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }
            }

            node.FilterCond = IORd_Conds;

            return node;
        }
        /// <summary>
        /// Cache for the IOWr conditions.
        /// </summary>
        static ProtocolInterface.SearchConditions[] IOWr_Conds = null;
        /// <summary>
        /// Leaf node "IOWr", counted under the key "IOWr". Its condition targets the "Type" label
        /// "I/O Write"; it is otherwise the same as IORd_Get.
        /// </summary>
        static ProtocolWrapper.StatisticStruct IOWr_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "IOWr";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("IOWr"))
                node.Val = (int)StatisticMem["IOWr"];

            if (IOWr_Conds == null)
            {
                IOWr_Conds = new ProtocolInterface.SearchConditions[1];
                IOWr_Conds[0] = new ProtocolInterface.SearchConditions();
                IOWr_Conds[0].FieldName = "Type";
                IOWr_Conds[0].Type = ProtocolInterface.SearchType.Equal;
                IOWr_Conds[0].Negate = true;

                ProtocolInterface.FieldInformation field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        if (kv.ToString() == "I/O Write")
                        {
                            IOWr_Conds[0].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                IOWr_Conds[0].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                IOWr_Conds[0].Value = (ulong)number;
                                IOWr_Conds[0].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }
            }

            node.FilterCond = IOWr_Conds;

            return node;
        }
        /// <summary>
        /// Cache for the Msg conditions.
        /// </summary>
        static ProtocolInterface.SearchConditions[] Msg_Conds = null;
        /// <summary>
        /// Leaf node "Msg", counted under the key "Msg". Its condition targets the "Type" label
        /// "Message".
        /// </summary>
        static ProtocolWrapper.StatisticStruct Msg_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "Msg";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("Msg"))
                node.Val = (int)StatisticMem["Msg"];

            if (Msg_Conds == null)
            {
                Msg_Conds = new ProtocolInterface.SearchConditions[1];
                Msg_Conds[0] = new ProtocolInterface.SearchConditions();
                Msg_Conds[0].FieldName = "Type";
                Msg_Conds[0].Type = ProtocolInterface.SearchType.Equal;
                Msg_Conds[0].Negate = true;

                ProtocolInterface.FieldInformation field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        // Because the comparison is exact, "Message" does not match "Message with
                        // Payload", so Msg and MsgD get different known values.
                        if (kv.ToString() == "Message")
                        {
                            Msg_Conds[0].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                Msg_Conds[0].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                Msg_Conds[0].Value = (ulong)number;
                                Msg_Conds[0].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }
            }

            node.FilterCond = Msg_Conds;

            return node;
        }
        /// <summary>
        /// Cache for the MsgD conditions.
        /// </summary>
        static ProtocolInterface.SearchConditions[] MsgD_Conds = null;
        /// <summary>
        /// Leaf node "MsgD", counted under the key "MsgD". Its condition targets the "Type" label
        /// "Message with Payload".
        /// </summary>
        static ProtocolWrapper.StatisticStruct MsgD_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "MsgD";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("MsgD"))
                node.Val = (int)StatisticMem["MsgD"];

            if (MsgD_Conds == null)
            {
                MsgD_Conds = new ProtocolInterface.SearchConditions[1];
                MsgD_Conds[0] = new ProtocolInterface.SearchConditions();
                MsgD_Conds[0].FieldName = "Type";
                MsgD_Conds[0].Type = ProtocolInterface.SearchType.Equal;
                MsgD_Conds[0].Negate = true;

                ProtocolInterface.FieldInformation field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        if (kv.ToString() == "Message with Payload")
                        {
                            MsgD_Conds[0].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                MsgD_Conds[0].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                MsgD_Conds[0].Value = (ulong)number;
                                MsgD_Conds[0].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }
            }

            node.FilterCond = MsgD_Conds;

            return node;
        }

        /// <summary>
        /// Cache for the SC leaf under Cpl. Once set, it holds an empty array rather than null.
        /// </summary>
        static ProtocolInterface.SearchConditions[] SC_Cpl_Conds = null;
        /// <summary>
        /// Leaf node displayed as "SC" but counted under the key "SC_Cpl". The suffix keeps it
        /// apart from the SC nodes of the other completion groups, which show the same name. This
        /// getter never reads proto.
        /// </summary>
        static ProtocolWrapper.StatisticStruct SC_Cpl_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "SC";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("SC_Cpl"))
                node.Val = (int)StatisticMem["SC_Cpl"];

            if (SC_Cpl_Conds == null)
            {
                // A zero-length array, not null, is cached, so this node's FilterCond is an empty
                // array and nothing is looked up in the protocol.
                SC_Cpl_Conds = new ProtocolInterface.SearchConditions[0];
            }

            node.FilterCond = SC_Cpl_Conds;

            return node;
        }

        /// <summary>
        /// Cache for the UR leaf under Cpl, set to an empty array on first use.
        /// </summary>
        static ProtocolInterface.SearchConditions[] UR_Cpl_Conds = null;
        /// <summary>
        /// Leaf node "UR" under the Cpl group, reading the key "UR_Cpl". It carries an empty
        /// conditions array.
        /// </summary>
        static ProtocolWrapper.StatisticStruct UR_Cpl_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "UR";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("UR_Cpl"))
                node.Val = (int)StatisticMem["UR_Cpl"];

            if (UR_Cpl_Conds == null)
            {
                UR_Cpl_Conds = new ProtocolInterface.SearchConditions[0];
            }

            node.FilterCond = UR_Cpl_Conds;

            return node;
        }

        /// <summary>
        /// Cache for the CRS leaf under Cpl, set to an empty array on first use.
        /// </summary>
        static ProtocolInterface.SearchConditions[] CRS_Cpl_Conds = null;
        /// <summary>
        /// Leaf node "CRS" under the Cpl group, reading the key "CRS_Cpl". It carries an empty
        /// conditions array.
        /// </summary>
        static ProtocolWrapper.StatisticStruct CRS_Cpl_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "CRS";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("CRS_Cpl"))
                node.Val = (int)StatisticMem["CRS_Cpl"];

            if (CRS_Cpl_Conds == null)
            {
                CRS_Cpl_Conds = new ProtocolInterface.SearchConditions[0];
            }

            node.FilterCond = CRS_Cpl_Conds;

            return node;
        }

        /// <summary>
        /// Cache for the CA leaf under Cpl, set to an empty array on first use.
        /// </summary>
        static ProtocolInterface.SearchConditions[] CA_Cpl_Conds = null;
        /// <summary>
        /// Leaf node "CA" under the Cpl group, reading the key "CA_Cpl". It carries an empty
        /// conditions array.
        /// </summary>
        static ProtocolWrapper.StatisticStruct CA_Cpl_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "CA";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("CA_Cpl"))
                node.Val = (int)StatisticMem["CA_Cpl"];

            if (CA_Cpl_Conds == null)
            {
                CA_Cpl_Conds = new ProtocolInterface.SearchConditions[0];
            }

            node.FilterCond = CA_Cpl_Conds;

            return node;
        }
        /// <summary>
        /// Cache for the Cpl group's own condition, separate from the empty arrays of its children.
        /// </summary>
        static ProtocolInterface.SearchConditions[] Cpl_Conds = null;
        /// <summary>
        /// Group node "Cpl" with the four children SC, UR, CRS and CA. Its count is the sum of
        /// theirs unless the table holds a "Cpl" total, and its single condition matches the "Type"
        /// label "Completion".
        /// </summary>
        static ProtocolWrapper.StatisticStruct Cpl_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "Cpl";
            node.Val = 0;
            // The call order fixes the children at positions 0 to 3 in Child, and Val adds each
            // child's count right after that child is built.
            node.Child = new ProtocolWrapper.StatisticStruct[4];
            node.Child[0] = SC_Cpl_Get(proto);
            node.Val += node.Child[0].Val;
            node.Child[1] = UR_Cpl_Get(proto);
            node.Val += node.Child[1].Val;
            node.Child[2] = CRS_Cpl_Get(proto);
            node.Val += node.Child[2].Val;
            node.Child[3] = CA_Cpl_Get(proto);
            node.Val += node.Child[3].Val;

            // The stored total is applied after the sum and replaces it outright. With SC_Cpl=3,
            // UR_Cpl=1, CRS_Cpl=0 and CA_Cpl=2, Val is 6, but a "Cpl" entry of 10 makes Val 10
            // while the children still show 3, 1, 0 and 2.
            if (StatisticMem.ContainsKey("Cpl"))
                node.Val = (int)StatisticMem["Cpl"];

            if (Cpl_Conds == null)
            {
                Cpl_Conds = new ProtocolInterface.SearchConditions[1];
                Cpl_Conds[0] = new ProtocolInterface.SearchConditions();
                Cpl_Conds[0].FieldName = "Type";
                Cpl_Conds[0].Type = ProtocolInterface.SearchType.Equal;
                Cpl_Conds[0].Negate = true;

                ProtocolInterface.FieldInformation field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        // The group's own condition matches the "Completion" label. The children
                        // add no conditions of their own, so this is the only lookup for the Cpl
                        // subtree.
                        if (kv.ToString() == "Completion")
                        {
                            Cpl_Conds[0].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                Cpl_Conds[0].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                Cpl_Conds[0].Value = (ulong)number;
                                Cpl_Conds[0].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }
            }

            node.FilterCond = Cpl_Conds;

            return node;
        }

        /// <summary>
        /// Cache for the SC leaf under CplD, holding an empty array once set.
        /// </summary>
        static ProtocolInterface.SearchConditions[] SC_CplD_Conds = null;
        /// <summary>
        /// Leaf node "SC" under the CplD group, reading the key "SC_CplD". Its conditions array is
        /// empty.
        /// </summary>
        static ProtocolWrapper.StatisticStruct SC_CplD_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "SC";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("SC_CplD"))
                node.Val = (int)StatisticMem["SC_CplD"];

            if (SC_CplD_Conds == null)
            {
                SC_CplD_Conds = new ProtocolInterface.SearchConditions[0];
            }

            node.FilterCond = SC_CplD_Conds;

            return node;
        }

        /// <summary>
        /// Cache for the UR leaf under CplD, holding an empty array once set.
        /// </summary>
        static ProtocolInterface.SearchConditions[] UR_CplD_Conds = null;
        /// <summary>
        /// Leaf node "UR" under the CplD group, reading the key "UR_CplD". Its conditions array is
        /// empty.
        /// </summary>
        static ProtocolWrapper.StatisticStruct UR_CplD_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "UR";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("UR_CplD"))
                node.Val = (int)StatisticMem["UR_CplD"];

            if (UR_CplD_Conds == null)
            {
                UR_CplD_Conds = new ProtocolInterface.SearchConditions[0];
            }

            node.FilterCond = UR_CplD_Conds;

            return node;
        }

        /// <summary>
        /// Cache for the CRS leaf under CplD, holding an empty array once set.
        /// </summary>
        static ProtocolInterface.SearchConditions[] CRS_CplD_Conds = null;
        /// <summary>
        /// Leaf node "CRS" under the CplD group, reading the key "CRS_CplD". Its conditions array
        /// is empty.
        /// </summary>
        static ProtocolWrapper.StatisticStruct CRS_CplD_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "CRS";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("CRS_CplD"))
                node.Val = (int)StatisticMem["CRS_CplD"];

            if (CRS_CplD_Conds == null)
            {
                CRS_CplD_Conds = new ProtocolInterface.SearchConditions[0];
            }

            node.FilterCond = CRS_CplD_Conds;

            return node;
        }

        /// <summary>
        /// Cache for the CA leaf under CplD, holding an empty array once set.
        /// </summary>
        static ProtocolInterface.SearchConditions[] CA_CplD_Conds = null;
        /// <summary>
        /// Leaf node "CA" under the CplD group, reading the key "CA_CplD". Its conditions array is
        /// empty.
        /// </summary>
        static ProtocolWrapper.StatisticStruct CA_CplD_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "CA";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("CA_CplD"))
                node.Val = (int)StatisticMem["CA_CplD"];

            if (CA_CplD_Conds == null)
            {
                CA_CplD_Conds = new ProtocolInterface.SearchConditions[0];
            }

            node.FilterCond = CA_CplD_Conds;

            return node;
        }
        /// <summary>
        /// Cache for the CplD group's condition.
        /// </summary>
        static ProtocolInterface.SearchConditions[] CplD_Conds = null;
        /// <summary>
        /// Group node "CplD" built like Cpl_Get from the four leaves keyed "SC_CplD", "UR_CplD",
        /// "CRS_CplD" and "CA_CplD".
        /// </summary>
        static ProtocolWrapper.StatisticStruct CplD_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "CplD";
            node.Val = 0;
            node.Child = new ProtocolWrapper.StatisticStruct[4];
            node.Child[0] = SC_CplD_Get(proto);
            node.Val += node.Child[0].Val;
            node.Child[1] = UR_CplD_Get(proto);
            node.Val += node.Child[1].Val;
            node.Child[2] = CRS_CplD_Get(proto);
            node.Val += node.Child[2].Val;
            node.Child[3] = CA_CplD_Get(proto);
            node.Val += node.Child[3].Val;

            // A stored "CplD" total replaces the children's sum. Without it, leaf counts of 2, 0,
            // 0 and 1 give Val 3.
            if (StatisticMem.ContainsKey("CplD"))
                node.Val = (int)StatisticMem["CplD"];

            if (CplD_Conds == null)
            {
                CplD_Conds = new ProtocolInterface.SearchConditions[1];
                CplD_Conds[0] = new ProtocolInterface.SearchConditions();
                CplD_Conds[0].FieldName = "Type";
                CplD_Conds[0].Type = ProtocolInterface.SearchType.Equal;
                CplD_Conds[0].Negate = true;

                ProtocolInterface.FieldInformation field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        // The group matches the "Type" label "Completion with data", which is
                        // written in lower case after "with" and must match the protocol's label
                        // exactly.
                        if (kv.ToString() == "Completion with data")
                        {
                            CplD_Conds[0].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                CplD_Conds[0].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                CplD_Conds[0].Value = (ulong)number;
                                CplD_Conds[0].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }
            }

            node.FilterCond = CplD_Conds;

            return node;
        }

        /// <summary>
        /// Cache for the SC leaf under CplLk, holding an empty array once set.
        /// </summary>
        static ProtocolInterface.SearchConditions[] SC_CplLk_Conds = null;
        /// <summary>
        /// Leaf node "SC" under the CplLk group, reading the key "SC_CplLk". Its conditions array
        /// is empty.
        /// </summary>
        static ProtocolWrapper.StatisticStruct SC_CplLk_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "SC";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("SC_CplLk"))
                node.Val = (int)StatisticMem["SC_CplLk"];

            if (SC_CplLk_Conds == null)
            {
                SC_CplLk_Conds = new ProtocolInterface.SearchConditions[0];
            }

            node.FilterCond = SC_CplLk_Conds;

            return node;
        }

        /// <summary>
        /// Cache for the UR leaf under CplLk, holding an empty array once set.
        /// </summary>
        static ProtocolInterface.SearchConditions[] UR_CplLk_Conds = null;
        /// <summary>
        /// Leaf node "UR" under the CplLk group, reading the key "UR_CplLk". Its conditions array
        /// is empty.
        /// </summary>
        static ProtocolWrapper.StatisticStruct UR_CplLk_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "UR";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("UR_CplLk"))
                node.Val = (int)StatisticMem["UR_CplLk"];

            if (UR_CplLk_Conds == null)
            {
                UR_CplLk_Conds = new ProtocolInterface.SearchConditions[0];
            }

            node.FilterCond = UR_CplLk_Conds;

            return node;
        }

        /// <summary>
        /// Cache for the CRS leaf under CplLk, holding an empty array once set.
        /// </summary>
        static ProtocolInterface.SearchConditions[] CRS_CplLk_Conds = null;
        /// <summary>
        /// Leaf node "CRS" under the CplLk group, reading the key "CRS_CplLk". Its conditions array
        /// is empty.
        /// </summary>
        static ProtocolWrapper.StatisticStruct CRS_CplLk_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "CRS";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("CRS_CplLk"))
                node.Val = (int)StatisticMem["CRS_CplLk"];

            if (CRS_CplLk_Conds == null)
            {
                CRS_CplLk_Conds = new ProtocolInterface.SearchConditions[0];
            }

            node.FilterCond = CRS_CplLk_Conds;

            return node;
        }

        /// <summary>
        /// Cache for the CA leaf under CplLk, holding an empty array once set.
        /// </summary>
        static ProtocolInterface.SearchConditions[] CA_CplLk_Conds = null;
        /// <summary>
        /// Leaf node "CA" under the CplLk group, reading the key "CA_CplLk". Its conditions array
        /// is empty.
        /// </summary>
        static ProtocolWrapper.StatisticStruct CA_CplLk_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "CA";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("CA_CplLk"))
                node.Val = (int)StatisticMem["CA_CplLk"];

            if (CA_CplLk_Conds == null)
            {
                CA_CplLk_Conds = new ProtocolInterface.SearchConditions[0];
            }

            node.FilterCond = CA_CplLk_Conds;

            return node;
        }
        /// <summary>
        /// Cache for the CplLk group's condition.
        /// </summary>
        static ProtocolInterface.SearchConditions[] CplLk_Conds = null;
        /// <summary>
        /// Group node "CplLk" over the four leaves keyed with the "_CplLk" suffix. Its count is
        /// their sum unless a "CplLk" total is stored.
        /// </summary>
        static ProtocolWrapper.StatisticStruct CplLk_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "CplLk";
            node.Val = 0;
            node.Child = new ProtocolWrapper.StatisticStruct[4];
            node.Child[0] = SC_CplLk_Get(proto);
            node.Val += node.Child[0].Val;
            node.Child[1] = UR_CplLk_Get(proto);
            node.Val += node.Child[1].Val;
            node.Child[2] = CRS_CplLk_Get(proto);
            node.Val += node.Child[2].Val;
            node.Child[3] = CA_CplLk_Get(proto);
            node.Val += node.Child[3].Val;

            // With no "CplLk" key, Val stays the sum. For leaf counts 0, 4, 0 and 0 it is 4, and a
            // stored "CplLk" of 7 would show 7 instead.
            if (StatisticMem.ContainsKey("CplLk"))
                node.Val = (int)StatisticMem["CplLk"];

            if (CplLk_Conds == null)
            {
                CplLk_Conds = new ProtocolInterface.SearchConditions[1];
                CplLk_Conds[0] = new ProtocolInterface.SearchConditions();
                CplLk_Conds[0].FieldName = "Type";
                CplLk_Conds[0].Type = ProtocolInterface.SearchType.Equal;
                CplLk_Conds[0].Negate = true;

                ProtocolInterface.FieldInformation field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        // The group matches the "Type" label "Completion for Locked Memory Read".
                        // Because == compares the whole string, this does not also pick up the
                        // "... with Data" label used by CplLkD.
                        if (kv.ToString() == "Completion for Locked Memory Read")
                        {
                            CplLk_Conds[0].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                CplLk_Conds[0].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                CplLk_Conds[0].Value = (ulong)number;
                                CplLk_Conds[0].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }
            }

            node.FilterCond = CplLk_Conds;

            return node;
        }

        /// <summary>
        /// Cache for the SC leaf under CplLkD, holding an empty array once set.
        /// </summary>
        static ProtocolInterface.SearchConditions[] SC_CplLkD_Conds = null;
        /// <summary>
        /// Leaf node "SC" under the CplLkD group, reading the key "SC_CplLkD". Its conditions array
        /// is empty.
        /// </summary>
        static ProtocolWrapper.StatisticStruct SC_CplLkD_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "SC";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("SC_CplLkD"))
                node.Val = (int)StatisticMem["SC_CplLkD"];

            if (SC_CplLkD_Conds == null)
            {
                SC_CplLkD_Conds = new ProtocolInterface.SearchConditions[0];
            }

            node.FilterCond = SC_CplLkD_Conds;

            return node;
        }

        /// <summary>
        /// Cache for the UR leaf under CplLkD, holding an empty array once set.
        /// </summary>
        static ProtocolInterface.SearchConditions[] UR_CplLkD_Conds = null;
        /// <summary>
        /// Leaf node "UR" under the CplLkD group, reading the key "UR_CplLkD". Its conditions array
        /// is empty.
        /// </summary>
        static ProtocolWrapper.StatisticStruct UR_CplLkD_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "UR";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("UR_CplLkD"))
                node.Val = (int)StatisticMem["UR_CplLkD"];

            if (UR_CplLkD_Conds == null)
            {
                UR_CplLkD_Conds = new ProtocolInterface.SearchConditions[0];
            }

            node.FilterCond = UR_CplLkD_Conds;

            return node;
        }

        /// <summary>
        /// Cache for the CRS leaf under CplLkD, holding an empty array once set.
        /// </summary>
        static ProtocolInterface.SearchConditions[] CRS_CplLkD_Conds = null;
        /// <summary>
        /// Leaf node "CRS" under the CplLkD group, reading the key "CRS_CplLkD". Its conditions
        /// array is empty.
        /// </summary>
        static ProtocolWrapper.StatisticStruct CRS_CplLkD_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "CRS";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("CRS_CplLkD"))
                node.Val = (int)StatisticMem["CRS_CplLkD"];

            if (CRS_CplLkD_Conds == null)
            {
                CRS_CplLkD_Conds = new ProtocolInterface.SearchConditions[0];
            }

            node.FilterCond = CRS_CplLkD_Conds;

            return node;
        }

        /// <summary>
        /// Cache for the CA leaf under CplLkD, holding an empty array once set.
        /// </summary>
        static ProtocolInterface.SearchConditions[] CA_CplLkD_Conds = null;
        /// <summary>
        /// Leaf node "CA" under the CplLkD group, reading the key "CA_CplLkD". Its conditions array
        /// is empty.
        /// </summary>
        static ProtocolWrapper.StatisticStruct CA_CplLkD_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "CA";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("CA_CplLkD"))
                node.Val = (int)StatisticMem["CA_CplLkD"];

            if (CA_CplLkD_Conds == null)
            {
                CA_CplLkD_Conds = new ProtocolInterface.SearchConditions[0];
            }

            node.FilterCond = CA_CplLkD_Conds;

            return node;
        }
        /// <summary>
        /// Cache for the CplLkD group's condition.
        /// </summary>
        static ProtocolInterface.SearchConditions[] CplLkD_Conds = null;
        /// <summary>
        /// Group node "CplLkD" over the four leaves keyed with the "_CplLkD" suffix. It is summed
        /// and overridden like the other completion groups.
        /// </summary>
        static ProtocolWrapper.StatisticStruct CplLkD_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "CplLkD";
            node.Val = 0;
            node.Child = new ProtocolWrapper.StatisticStruct[4];
            node.Child[0] = SC_CplLkD_Get(proto);
            node.Val += node.Child[0].Val;
            node.Child[1] = UR_CplLkD_Get(proto);
            node.Val += node.Child[1].Val;
            node.Child[2] = CRS_CplLkD_Get(proto);
            node.Val += node.Child[2].Val;
            node.Child[3] = CA_CplLkD_Get(proto);
            node.Val += node.Child[3].Val;

            if (StatisticMem.ContainsKey("CplLkD"))
                node.Val = (int)StatisticMem["CplLkD"];

            if (CplLkD_Conds == null)
            {
                CplLkD_Conds = new ProtocolInterface.SearchConditions[1];
                CplLkD_Conds[0] = new ProtocolInterface.SearchConditions();
                CplLkD_Conds[0].FieldName = "Type";
                CplLkD_Conds[0].Type = ProtocolInterface.SearchType.Equal;
                CplLkD_Conds[0].Negate = true;

                ProtocolInterface.FieldInformation field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        // The group matches the "Type" label "Completion for Locked Memory Read
                        // with Data", with a capital D, unlike the CplD label.
                        if (kv.ToString() == "Completion for Locked Memory Read with Data")
                        {
                            CplLkD_Conds[0].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                CplLkD_Conds[0].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                CplLkD_Conds[0].Value = (ulong)number;
                                CplLkD_Conds[0].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }
            }

            node.FilterCond = CplLkD_Conds;

            return node;
        }
        /// <summary>
        /// Cache for the TLP branch's condition, built once on the first Retrieve.
        /// </summary>
        static ProtocolInterface.SearchConditions[] TLP_Conds = null;
        /// <summary>
        /// Branch node "TLP" with fifteen children: eleven leaf request and message nodes, followed
        /// by the four completion groups at positions 11 to 14. Its count is the sum of their
        /// counts unless a "TLP" total is stored.
        /// </summary>
        static ProtocolWrapper.StatisticStruct TLP_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "TLP";
            node.Val = 0;
            // The array size has to match the fifteen assignments below. Any child added or
            // removed needs the size and the indexes changed together.
            node.Child = new ProtocolWrapper.StatisticStruct[15];
            node.Child[0] = MemRd_Get(proto);
            node.Val += node.Child[0].Val;
            node.Child[1] = MemRdLk_Get(proto);
            node.Val += node.Child[1].Val;
            node.Child[2] = MemWr_Get(proto);
            node.Val += node.Child[2].Val;
            node.Child[3] = CfgRd0_Get(proto);
            node.Val += node.Child[3].Val;
            node.Child[4] = CfgRd1_Get(proto);
            node.Val += node.Child[4].Val;
            node.Child[5] = CfgWr0_Get(proto);
            node.Val += node.Child[5].Val;
            node.Child[6] = CfgWr1_Get(proto);
            node.Val += node.Child[6].Val;
            node.Child[7] = IORd_Get(proto);
            node.Val += node.Child[7].Val;
            node.Child[8] = IOWr_Get(proto);
            node.Val += node.Child[8].Val;
            node.Child[9] = Msg_Get(proto);
            node.Val += node.Child[9].Val;
            node.Child[10] = MsgD_Get(proto);
            node.Val += node.Child[10].Val;
            // Each completion group contributes its own Val, which may already be a stored group
            // total rather than the sum of its children. A "Cpl" entry of 10 adds 10 here,
            // whatever SC_Cpl to CA_Cpl hold.
            node.Child[11] = Cpl_Get(proto);
            node.Val += node.Child[11].Val;
            node.Child[12] = CplD_Get(proto);
            node.Val += node.Child[12].Val;
            node.Child[13] = CplLk_Get(proto);
            node.Val += node.Child[13].Val;
            node.Child[14] = CplLkD_Get(proto);
            node.Val += node.Child[14].Val;

            // A stored "TLP" total replaces the fifteen-way sum just as group totals do. For
            // example, children summing to 20 with a "TLP" entry of 25 show 25.
            if (StatisticMem.ContainsKey("TLP"))
                node.Val = (int)StatisticMem["TLP"];

            if (TLP_Conds == null)
            {
                TLP_Conds = new ProtocolInterface.SearchConditions[1];
                TLP_Conds[0] = new ProtocolInterface.SearchConditions();
                // Unlike the leaf conditions, this one tests the "StartTag" field rather than
                // "Type".
                TLP_Conds[0].FieldName = "StartTag";
                TLP_Conds[0].Type = ProtocolInterface.SearchType.Equal;
                TLP_Conds[0].Negate = true;

                // Known values are taken from the "StartTag" field, and the one labelled "STP"
                // supplies ValueID and Value.
                ProtocolInterface.FieldInformation field = proto.GetFieldType("StartTag", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        if (kv.ToString() == "STP")
                        {
                            TLP_Conds[0].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                TLP_Conds[0].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                TLP_Conds[0].Value = (ulong)number;
                                TLP_Conds[0].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }
            }

            node.FilterCond = TLP_Conds;

            return node;
        }

        /// <summary>
        /// Cache for the Ack conditions.
        /// </summary>
        static ProtocolInterface.SearchConditions[] Ack_Conds = null;
        /// <summary>
        /// Leaf node "Ack" under DLLP. Its node name, table key and matched "Type" label are all
        /// "Ack".
        /// </summary>
        static ProtocolWrapper.StatisticStruct Ack_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "Ack";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("Ack"))
                node.Val = (int)StatisticMem["Ack"];

            if (Ack_Conds == null)
            {
                Ack_Conds = new ProtocolInterface.SearchConditions[1];
                Ack_Conds[0] = new ProtocolInterface.SearchConditions();
                Ack_Conds[0].FieldName = "Type";
                Ack_Conds[0].Type = ProtocolInterface.SearchType.Equal;
                Ack_Conds[0].Negate = true;

                ProtocolInterface.FieldInformation field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        if (kv.ToString() == "Ack")
                        {
                            Ack_Conds[0].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                Ack_Conds[0].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                Ack_Conds[0].Value = (ulong)number;
                                Ack_Conds[0].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }
            }

            node.FilterCond = Ack_Conds;

            return node;
        }
        /// <summary>
        /// Cache for the Nak conditions.
        /// </summary>
        static ProtocolInterface.SearchConditions[] Nak_Conds = null;
        /// <summary>
        /// Leaf node "Nak" under DLLP. Its node name, table key and matched "Type" label are all
        /// "Nak".
        /// </summary>
        static ProtocolWrapper.StatisticStruct Nak_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "Nak";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("Nak"))
                node.Val = (int)StatisticMem["Nak"];

            if (Nak_Conds == null)
            {
                Nak_Conds = new ProtocolInterface.SearchConditions[1];
                Nak_Conds[0] = new ProtocolInterface.SearchConditions();
                Nak_Conds[0].FieldName = "Type";
                Nak_Conds[0].Type = ProtocolInterface.SearchType.Equal;
                Nak_Conds[0].Negate = true;

                ProtocolInterface.FieldInformation field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        if (kv.ToString() == "Nak")
                        {
                            Nak_Conds[0].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                Nak_Conds[0].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                Nak_Conds[0].Value = (ulong)number;
                                Nak_Conds[0].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }
            }

            node.FilterCond = Nak_Conds;

            return node;
        }
        /// <summary>
        /// Cache for the four Power Management conditions.
        /// </summary>
        static ProtocolInterface.SearchConditions[] Power_Management_Conds = null;
        /// <summary>
        /// Leaf node "Power Management", counted under that key with its space. It is the one leaf
        /// here with more than one condition: four "Type" conditions for the labels PM_Enter_L1,
        /// PM_Enter_L23, PM_Active_State_Request_L1 and PM_Request_Ack.
        /// </summary>
        static ProtocolWrapper.StatisticStruct Power_Management_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "Power Management";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("Power Management"))
                node.Val = (int)StatisticMem["Power Management"];

            if (Power_Management_Conds == null)
            {
                // The array holds four entries, each filled in its own block below. An entry whose
                // label is not found keeps its field name and flags but gets no Value or ValueID.
                Power_Management_Conds = new ProtocolInterface.SearchConditions[4];
                Power_Management_Conds[0] = new ProtocolInterface.SearchConditions();
                Power_Management_Conds[0].FieldName = "Type";
                Power_Management_Conds[0].Type = ProtocolInterface.SearchType.Equal;
                Power_Management_Conds[0].Negate = true;

                ProtocolInterface.FieldInformation field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        if (kv.ToString() == "PM_Enter_L1")
                        {
                            Power_Management_Conds[0].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                Power_Management_Conds[0].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                Power_Management_Conds[0].Value = (ulong)number;
                                Power_Management_Conds[0].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }


                // The second entry repeats the setup of the first and differs only in the label it
                // looks for.
                Power_Management_Conds[1] = new ProtocolInterface.SearchConditions();
                Power_Management_Conds[1].FieldName = "Type";
                Power_Management_Conds[1].Type = ProtocolInterface.SearchType.Equal;
                Power_Management_Conds[1].Negate = true;

                // The field is fetched again with the same arguments before each entry, so each
                // block stands on its own and sees the same known values.
                field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        if (kv.ToString() == "PM_Enter_L23")
                        {
                            Power_Management_Conds[1].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                Power_Management_Conds[1].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                Power_Management_Conds[1].Value = (ulong)number;
                                Power_Management_Conds[1].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }


                // The third entry matches the label "PM_Active_State_Request_L1".
                Power_Management_Conds[2] = new ProtocolInterface.SearchConditions();
                Power_Management_Conds[2].FieldName = "Type";
                Power_Management_Conds[2].Type = ProtocolInterface.SearchType.Equal;
                Power_Management_Conds[2].Negate = true;

                field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        if (kv.ToString() == "PM_Active_State_Request_L1")
                        {
                            Power_Management_Conds[2].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                Power_Management_Conds[2].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                Power_Management_Conds[2].Value = (ulong)number;
                                Power_Management_Conds[2].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }


                // The fourth and last entry matches the label "PM_Request_Ack". Entries 0 to 3
                // keep the order of the four blocks.
                Power_Management_Conds[3] = new ProtocolInterface.SearchConditions();
                Power_Management_Conds[3].FieldName = "Type";
                Power_Management_Conds[3].Type = ProtocolInterface.SearchType.Equal;
                Power_Management_Conds[3].Negate = true;

                field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        if (kv.ToString() == "PM_Request_Ack")
                        {
                            Power_Management_Conds[3].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                Power_Management_Conds[3].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                Power_Management_Conds[3].Value = (ulong)number;
                                Power_Management_Conds[3].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }
            }

            // Node and cache share the four-entry array, so FilterCond has length 4 even when none
            // of the labels was found.
            node.FilterCond = Power_Management_Conds;

            return node;
        }
        /// <summary>
        /// Cache for the Vendor defined conditions.
        /// </summary>
        static ProtocolInterface.SearchConditions[] Vendor_defined_Conds = null;
        /// <summary>
        /// Leaf node "Vendor defined", counted under the key "Vendor defined". Its condition
        /// matches a differently worded "Type" label, "Vendor Specific".
        /// </summary>
        static ProtocolWrapper.StatisticStruct Vendor_defined_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "Vendor defined";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("Vendor defined"))
                node.Val = (int)StatisticMem["Vendor defined"];

            if (Vendor_defined_Conds == null)
            {
                Vendor_defined_Conds = new ProtocolInterface.SearchConditions[1];
                Vendor_defined_Conds[0] = new ProtocolInterface.SearchConditions();
                Vendor_defined_Conds[0].FieldName = "Type";
                Vendor_defined_Conds[0].Type = ProtocolInterface.SearchType.Equal;
                Vendor_defined_Conds[0].Negate = true;

                ProtocolInterface.FieldInformation field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        if (kv.ToString() == "Vendor Specific")
                        {
                            Vendor_defined_Conds[0].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                Vendor_defined_Conds[0].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                Vendor_defined_Conds[0].Value = (ulong)number;
                                Vendor_defined_Conds[0].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }
            }

            node.FilterCond = Vendor_defined_Conds;

            return node;
        }
        /// <summary>
        /// Cache for the InitFC1-P conditions.
        /// </summary>
        static ProtocolInterface.SearchConditions[] InitFC1_P_Conds = null;
        /// <summary>
        /// Leaf node for InitFC1-P, read from the hyphenated key "InitFC1-P". Its condition matches
        /// the "Type" label "InitFC1-P".
        /// </summary>
        static ProtocolWrapper.StatisticStruct InitFC1_P_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "InitFC1-p";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("InitFC1-P"))
                node.Val = (int)StatisticMem["InitFC1-P"];

            if (InitFC1_P_Conds == null)
            {
                InitFC1_P_Conds = new ProtocolInterface.SearchConditions[1];
                InitFC1_P_Conds[0] = new ProtocolInterface.SearchConditions();
                InitFC1_P_Conds[0].FieldName = "Type";
                InitFC1_P_Conds[0].Type = ProtocolInterface.SearchType.Equal;
                InitFC1_P_Conds[0].Negate = true;

                ProtocolInterface.FieldInformation field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        if (kv.ToString() == "InitFC1-P")
                        {
                            InitFC1_P_Conds[0].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                InitFC1_P_Conds[0].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                InitFC1_P_Conds[0].Value = (ulong)number;
                                InitFC1_P_Conds[0].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }
            }

            node.FilterCond = InitFC1_P_Conds;

            return node;
        }

        /// <summary>
        /// Cache for the InitFC1-NP conditions.
        /// </summary>
        static ProtocolInterface.SearchConditions[] InitFC1_NP_Conds = null;
        /// <summary>
        /// Leaf node "InitFC1-NP". Its key and its "Type" label are both "InitFC1-NP".
        /// </summary>
        static ProtocolWrapper.StatisticStruct InitFC1_NP_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "InitFC1-NP";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("InitFC1-NP"))
                node.Val = (int)StatisticMem["InitFC1-NP"];

            if (InitFC1_NP_Conds == null)
            {
                InitFC1_NP_Conds = new ProtocolInterface.SearchConditions[1];
                InitFC1_NP_Conds[0] = new ProtocolInterface.SearchConditions();
                InitFC1_NP_Conds[0].FieldName = "Type";
                InitFC1_NP_Conds[0].Type = ProtocolInterface.SearchType.Equal;
                InitFC1_NP_Conds[0].Negate = true;

                ProtocolInterface.FieldInformation field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        if (kv.ToString() == "InitFC1-NP")
                        {
                            InitFC1_NP_Conds[0].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                InitFC1_NP_Conds[0].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                InitFC1_NP_Conds[0].Value = (ulong)number;
                                InitFC1_NP_Conds[0].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }
            }

            node.FilterCond = InitFC1_NP_Conds;

            return node;
        }

        /// <summary>
        /// Cache for the InitFC1-Cpl conditions.
        /// </summary>
        static ProtocolInterface.SearchConditions[] InitFC1_Cpl_Conds = null;
        /// <summary>
        /// Leaf node "InitFC1-Cpl". Its key and its "Type" label are both "InitFC1-Cpl".
        /// </summary>
        static ProtocolWrapper.StatisticStruct InitFC1_Cpl_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "InitFC1-Cpl";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("InitFC1-Cpl"))
                node.Val = (int)StatisticMem["InitFC1-Cpl"];

            if (InitFC1_Cpl_Conds == null)
            {
                InitFC1_Cpl_Conds = new ProtocolInterface.SearchConditions[1];
                InitFC1_Cpl_Conds[0] = new ProtocolInterface.SearchConditions();
                InitFC1_Cpl_Conds[0].FieldName = "Type";
                InitFC1_Cpl_Conds[0].Type = ProtocolInterface.SearchType.Equal;
                InitFC1_Cpl_Conds[0].Negate = true;

                ProtocolInterface.FieldInformation field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        if (kv.ToString() == "InitFC1-Cpl")
                        {
                            InitFC1_Cpl_Conds[0].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                InitFC1_Cpl_Conds[0].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                InitFC1_Cpl_Conds[0].Value = (ulong)number;
                                InitFC1_Cpl_Conds[0].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }
            }

            node.FilterCond = InitFC1_Cpl_Conds;

            return node;
        }
        /// <summary>
        /// Cache for the InitFC2-P conditions.
        /// </summary>
        static ProtocolInterface.SearchConditions[] InitFC2_P_Conds = null;
        /// <summary>
        /// Leaf node "InitFC2-P". Its key and its "Type" label are both "InitFC2-P".
        /// </summary>
        static ProtocolWrapper.StatisticStruct InitFC2_P_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "InitFC2-P";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("InitFC2-P"))
                node.Val = (int)StatisticMem["InitFC2-P"];

            if (InitFC2_P_Conds == null)
            {
                InitFC2_P_Conds = new ProtocolInterface.SearchConditions[1];
                InitFC2_P_Conds[0] = new ProtocolInterface.SearchConditions();
                InitFC2_P_Conds[0].FieldName = "Type";
                InitFC2_P_Conds[0].Type = ProtocolInterface.SearchType.Equal;
                InitFC2_P_Conds[0].Negate = true;

                ProtocolInterface.FieldInformation field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        if (kv.ToString() == "InitFC2-P")
                        {
                            InitFC2_P_Conds[0].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                InitFC2_P_Conds[0].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                InitFC2_P_Conds[0].Value = (ulong)number;
                                InitFC2_P_Conds[0].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }
            }

            node.FilterCond = InitFC2_P_Conds;

            return node;
        }

        /// <summary>
        /// Cache for the InitFC2-NP conditions.
        /// </summary>
        static ProtocolInterface.SearchConditions[] InitFC2_NP_Conds = null;
        /// <summary>
        /// Leaf node "InitFC2-NP". Its key and its "Type" label are both "InitFC2-NP".
        /// </summary>
        static ProtocolWrapper.StatisticStruct InitFC2_NP_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "InitFC2-NP";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("InitFC2-NP"))
                node.Val = (int)StatisticMem["InitFC2-NP"];

            if (InitFC2_NP_Conds == null)
            {
                InitFC2_NP_Conds = new ProtocolInterface.SearchConditions[1];
                InitFC2_NP_Conds[0] = new ProtocolInterface.SearchConditions();
                InitFC2_NP_Conds[0].FieldName = "Type";
                InitFC2_NP_Conds[0].Type = ProtocolInterface.SearchType.Equal;
                InitFC2_NP_Conds[0].Negate = true;

                ProtocolInterface.FieldInformation field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        if (kv.ToString() == "InitFC2-NP")
                        {
                            InitFC2_NP_Conds[0].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                InitFC2_NP_Conds[0].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                InitFC2_NP_Conds[0].Value = (ulong)number;
                                InitFC2_NP_Conds[0].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }
            }

            node.FilterCond = InitFC2_NP_Conds;

            return node;
        }

        /// <summary>
        /// Cache for the InitFC2-Cpl conditions.
        /// </summary>
        static ProtocolInterface.SearchConditions[] InitFC2_Cpl_Conds = null;
        /// <summary>
        /// Leaf node "InitFC2-Cpl". Its key and its "Type" label are both "InitFC2-Cpl".
        /// </summary>
        static ProtocolWrapper.StatisticStruct InitFC2_Cpl_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "InitFC2-Cpl";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("InitFC2-Cpl"))
                node.Val = (int)StatisticMem["InitFC2-Cpl"];

            if (InitFC2_Cpl_Conds == null)
            {
                InitFC2_Cpl_Conds = new ProtocolInterface.SearchConditions[1];
                InitFC2_Cpl_Conds[0] = new ProtocolInterface.SearchConditions();
                InitFC2_Cpl_Conds[0].FieldName = "Type";
                InitFC2_Cpl_Conds[0].Type = ProtocolInterface.SearchType.Equal;
                InitFC2_Cpl_Conds[0].Negate = true;

                ProtocolInterface.FieldInformation field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        if (kv.ToString() == "InitFC2-Cpl")
                        {
                            InitFC2_Cpl_Conds[0].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                InitFC2_Cpl_Conds[0].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                InitFC2_Cpl_Conds[0].Value = (ulong)number;
                                InitFC2_Cpl_Conds[0].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }
            }

            node.FilterCond = InitFC2_Cpl_Conds;

            return node;
        }
        /// <summary>
        /// Cache for the UpdateFC-P conditions.
        /// </summary>
        static ProtocolInterface.SearchConditions[] UpdateFC_P_Conds = null;
        /// <summary>
        /// Leaf node "UpdateFC-P". Its key and its "Type" label are both "UpdateFC-P".
        /// </summary>
        static ProtocolWrapper.StatisticStruct UpdateFC_P_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "UpdateFC-P";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("UpdateFC-P"))
                node.Val = (int)StatisticMem["UpdateFC-P"];

            if (UpdateFC_P_Conds == null)
            {
                UpdateFC_P_Conds = new ProtocolInterface.SearchConditions[1];
                UpdateFC_P_Conds[0] = new ProtocolInterface.SearchConditions();
                UpdateFC_P_Conds[0].FieldName = "Type";
                UpdateFC_P_Conds[0].Type = ProtocolInterface.SearchType.Equal;
                UpdateFC_P_Conds[0].Negate = true;

                ProtocolInterface.FieldInformation field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        if (kv.ToString() == "UpdateFC-P")
                        {
                            UpdateFC_P_Conds[0].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                UpdateFC_P_Conds[0].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                UpdateFC_P_Conds[0].Value = (ulong)number;
                                UpdateFC_P_Conds[0].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }
            }

            node.FilterCond = UpdateFC_P_Conds;

            return node;
        }

        /// <summary>
        /// Cache for the UpdateFC-NP conditions.
        /// </summary>
        static ProtocolInterface.SearchConditions[] UpdateFC_NP_Conds = null;
        /// <summary>
        /// Leaf node "UpdateFC-NP". Its key and its "Type" label are both "UpdateFC-NP".
        /// </summary>
        static ProtocolWrapper.StatisticStruct UpdateFC_NP_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "UpdateFC-NP";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("UpdateFC-NP"))
                node.Val = (int)StatisticMem["UpdateFC-NP"];

            if (UpdateFC_NP_Conds == null)
            {
                UpdateFC_NP_Conds = new ProtocolInterface.SearchConditions[1];
                UpdateFC_NP_Conds[0] = new ProtocolInterface.SearchConditions();
                UpdateFC_NP_Conds[0].FieldName = "Type";
                UpdateFC_NP_Conds[0].Type = ProtocolInterface.SearchType.Equal;
                UpdateFC_NP_Conds[0].Negate = true;

                ProtocolInterface.FieldInformation field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        if (kv.ToString() == "UpdateFC-NP")
                        {
                            UpdateFC_NP_Conds[0].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                UpdateFC_NP_Conds[0].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                UpdateFC_NP_Conds[0].Value = (ulong)number;
                                UpdateFC_NP_Conds[0].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }
            }

            node.FilterCond = UpdateFC_NP_Conds;

            return node;
        }

        /// <summary>
        /// Cache for the UpdateFC-Cpl conditions.
        /// </summary>
        static ProtocolInterface.SearchConditions[] UpdateFC_Cpl_Conds = null;
        /// <summary>
        /// Leaf node "UpdateFC-Cpl". Its key and its "Type" label are both "UpdateFC-Cpl".
        /// </summary>
        static ProtocolWrapper.StatisticStruct UpdateFC_Cpl_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "UpdateFC-Cpl";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("UpdateFC-Cpl"))
                node.Val = (int)StatisticMem["UpdateFC-Cpl"];

            if (UpdateFC_Cpl_Conds == null)
            {
                UpdateFC_Cpl_Conds = new ProtocolInterface.SearchConditions[1];
                UpdateFC_Cpl_Conds[0] = new ProtocolInterface.SearchConditions();
                UpdateFC_Cpl_Conds[0].FieldName = "Type";
                UpdateFC_Cpl_Conds[0].Type = ProtocolInterface.SearchType.Equal;
                UpdateFC_Cpl_Conds[0].Negate = true;

                ProtocolInterface.FieldInformation field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        if (kv.ToString() == "UpdateFC-Cpl")
                        {
                            UpdateFC_Cpl_Conds[0].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                UpdateFC_Cpl_Conds[0].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                UpdateFC_Cpl_Conds[0].Value = (ulong)number;
                                UpdateFC_Cpl_Conds[0].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }
            }

            node.FilterCond = UpdateFC_Cpl_Conds;

            return node;
        }
        /// <summary>
        /// Cache for the nine FlowControl conditions, separate objects from the children's own
        /// cached conditions.
        /// </summary>
        static ProtocolInterface.SearchConditions[] FlowControl_Conds = null;
        /// <summary>
        /// Group node "FlowControl" with nine leaf children, the InitFC1, InitFC2 and UpdateFC
        /// nodes in P, NP, Cpl order. Its count is their sum unless a "FlowControl" total is
        /// stored, and its conditions hold one entry per child label.
        /// </summary>
        static ProtocolWrapper.StatisticStruct FlowControl_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "FlowControl";
            node.Val = 0;
            // The nine children fill positions 0 to 8, and that order is repeated by the nine
            // condition entries further down.
            node.Child = new ProtocolWrapper.StatisticStruct[9];
            node.Child[0] = InitFC1_P_Get(proto);
            node.Val += node.Child[0].Val;
            node.Child[1] = InitFC1_NP_Get(proto);
            node.Val += node.Child[1].Val;
            node.Child[2] = InitFC1_Cpl_Get(proto);
            node.Val += node.Child[2].Val;
            node.Child[3] = InitFC2_P_Get(proto);
            node.Val += node.Child[3].Val;
            node.Child[4] = InitFC2_NP_Get(proto);
            node.Val += node.Child[4].Val;
            node.Child[5] = InitFC2_Cpl_Get(proto);
            node.Val += node.Child[5].Val;
            node.Child[6] = UpdateFC_P_Get(proto);
            node.Val += node.Child[6].Val;
            node.Child[7] = UpdateFC_NP_Get(proto);
            node.Val += node.Child[7].Val;
            node.Child[8] = UpdateFC_Cpl_Get(proto);
            node.Val += node.Child[8].Val;

            // A stored "FlowControl" total overrides the sum. With counts of 1 for each InitFC
            // leaf and 0 for each UpdateFC leaf, Val is 6 unless the key is present.
            if (StatisticMem.ContainsKey("FlowControl"))
                node.Val = (int)StatisticMem["FlowControl"];

            if (FlowControl_Conds == null)
            {
                // Nine entries, one per child label. Entry i matches the same label as Child[i],
                // so index 0 is InitFC1-P and index 8 is UpdateFC-Cpl.
                FlowControl_Conds = new ProtocolInterface.SearchConditions[9];
                FlowControl_Conds[0] = new ProtocolInterface.SearchConditions();
                FlowControl_Conds[0].FieldName = "Type";
                FlowControl_Conds[0].Type = ProtocolInterface.SearchType.Equal;
                FlowControl_Conds[0].Negate = true;

                ProtocolInterface.FieldInformation field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        if (kv.ToString() == "InitFC1-P")
                        {
                            FlowControl_Conds[0].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                FlowControl_Conds[0].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                FlowControl_Conds[0].Value = (ulong)number;
                                FlowControl_Conds[0].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }


                // Entry 1 is built like entry 0 and differs only in the label "InitFC1-NP".
                FlowControl_Conds[1] = new ProtocolInterface.SearchConditions();
                FlowControl_Conds[1].FieldName = "Type";
                FlowControl_Conds[1].Type = ProtocolInterface.SearchType.Equal;
                FlowControl_Conds[1].Negate = true;

                // The field is fetched again with the same arguments for each entry, so the blocks
                // do not depend on one another.
                field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        if (kv.ToString() == "InitFC1-NP")
                        {
                            FlowControl_Conds[1].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                FlowControl_Conds[1].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                FlowControl_Conds[1].Value = (ulong)number;
                                FlowControl_Conds[1].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }


                // Entry 2 matches "InitFC1-Cpl".
                FlowControl_Conds[2] = new ProtocolInterface.SearchConditions();
                FlowControl_Conds[2].FieldName = "Type";
                FlowControl_Conds[2].Type = ProtocolInterface.SearchType.Equal;
                FlowControl_Conds[2].Negate = true;

                field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        if (kv.ToString() == "InitFC1-Cpl")
                        {
                            FlowControl_Conds[2].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                FlowControl_Conds[2].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                FlowControl_Conds[2].Value = (ulong)number;
                                FlowControl_Conds[2].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }


                // Entry 3 matches "InitFC2-P".
                FlowControl_Conds[3] = new ProtocolInterface.SearchConditions();
                FlowControl_Conds[3].FieldName = "Type";
                FlowControl_Conds[3].Type = ProtocolInterface.SearchType.Equal;
                FlowControl_Conds[3].Negate = true;

                field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        if (kv.ToString() == "InitFC2-P")
                        {
                            FlowControl_Conds[3].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                FlowControl_Conds[3].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                FlowControl_Conds[3].Value = (ulong)number;
                                FlowControl_Conds[3].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }


                // Entry 4 matches "InitFC2-NP".
                FlowControl_Conds[4] = new ProtocolInterface.SearchConditions();
                FlowControl_Conds[4].FieldName = "Type";
                FlowControl_Conds[4].Type = ProtocolInterface.SearchType.Equal;
                FlowControl_Conds[4].Negate = true;

                field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        if (kv.ToString() == "InitFC2-NP")
                        {
                            FlowControl_Conds[4].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                FlowControl_Conds[4].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                FlowControl_Conds[4].Value = (ulong)number;
                                FlowControl_Conds[4].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }


                // Entry 5 matches "InitFC2-Cpl".
                FlowControl_Conds[5] = new ProtocolInterface.SearchConditions();
                FlowControl_Conds[5].FieldName = "Type";
                FlowControl_Conds[5].Type = ProtocolInterface.SearchType.Equal;
                FlowControl_Conds[5].Negate = true;

                field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        if (kv.ToString() == "InitFC2-Cpl")
                        {
                            FlowControl_Conds[5].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                FlowControl_Conds[5].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                FlowControl_Conds[5].Value = (ulong)number;
                                FlowControl_Conds[5].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }


                // Entry 6 matches "UpdateFC-P".
                FlowControl_Conds[6] = new ProtocolInterface.SearchConditions();
                FlowControl_Conds[6].FieldName = "Type";
                FlowControl_Conds[6].Type = ProtocolInterface.SearchType.Equal;
                FlowControl_Conds[6].Negate = true;

                field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        if (kv.ToString() == "UpdateFC-P")
                        {
                            FlowControl_Conds[6].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                FlowControl_Conds[6].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                FlowControl_Conds[6].Value = (ulong)number;
                                FlowControl_Conds[6].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }


                // Entry 7 matches "UpdateFC-NP".
                FlowControl_Conds[7] = new ProtocolInterface.SearchConditions();
                FlowControl_Conds[7].FieldName = "Type";
                FlowControl_Conds[7].Type = ProtocolInterface.SearchType.Equal;
                FlowControl_Conds[7].Negate = true;

                field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        if (kv.ToString() == "UpdateFC-NP")
                        {
                            FlowControl_Conds[7].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                FlowControl_Conds[7].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                FlowControl_Conds[7].Value = (ulong)number;
                                FlowControl_Conds[7].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }


                // Entry 8, the last, matches "UpdateFC-Cpl". An entry whose label is absent keeps
                // only its field name and flags.
                FlowControl_Conds[8] = new ProtocolInterface.SearchConditions();
                FlowControl_Conds[8].FieldName = "Type";
                FlowControl_Conds[8].Type = ProtocolInterface.SearchType.Equal;
                FlowControl_Conds[8].Negate = true;

                field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        if (kv.ToString() == "UpdateFC-Cpl")
                        {
                            FlowControl_Conds[8].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                FlowControl_Conds[8].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                FlowControl_Conds[8].Value = (ulong)number;
                                FlowControl_Conds[8].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }
            }

            // The nine-entry array is shared between the cache and every FlowControl node
            // returned.
            node.FilterCond = FlowControl_Conds;

            return node;
        }
        /// <summary>
        /// Cache for the DLLP branch's condition.
        /// </summary>
        static ProtocolInterface.SearchConditions[] DLLP_Conds = null;
        /// <summary>
        /// Branch node "DLLP" over Ack, Nak, Power Management, Vendor defined and the FlowControl
        /// group. Its count is their sum unless a "DLLP" total is stored, and its condition tests
        /// the "StartTag" field.
        /// </summary>
        static ProtocolWrapper.StatisticStruct DLLP_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "DLLP";
            node.Val = 0;
            // The five children fill positions 0 to 4. FlowControl sits last and brings its own
            // possibly overridden total into the sum.
            node.Child = new ProtocolWrapper.StatisticStruct[5];
            node.Child[0] = Ack_Get(proto);
            node.Val += node.Child[0].Val;
            node.Child[1] = Nak_Get(proto);
            node.Val += node.Child[1].Val;
            node.Child[2] = Power_Management_Get(proto);
            node.Val += node.Child[2].Val;
            node.Child[3] = Vendor_defined_Get(proto);
            node.Val += node.Child[3].Val;
            // FlowControl's Val is added as the group reports it, so a stored "FlowControl" total
            // counts here in place of its nine leaves.
            node.Child[4] = FlowControl_Get(proto);
            node.Val += node.Child[4].Val;

            // A stored "DLLP" total wins over the five-way sum. For example, children of 3, 0, 1,
            // 0 and 6 give 10 unless the key is present.
            if (StatisticMem.ContainsKey("DLLP"))
                node.Val = (int)StatisticMem["DLLP"];

            if (DLLP_Conds == null)
            {
                DLLP_Conds = new ProtocolInterface.SearchConditions[1];
                DLLP_Conds[0] = new ProtocolInterface.SearchConditions();
                // Like TLP, this branch filters on "StartTag" rather than "Type".
                DLLP_Conds[0].FieldName = "StartTag";
                DLLP_Conds[0].Type = ProtocolInterface.SearchType.Equal;
                DLLP_Conds[0].Negate = true;

                ProtocolInterface.FieldInformation field = proto.GetFieldType("StartTag", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        // The known value labelled "SDP" supplies the DLLP condition's ValueID and
                        // Value.
                        if (kv.ToString() == "SDP")
                        {
                            DLLP_Conds[0].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                DLLP_Conds[0].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                DLLP_Conds[0].Value = (ulong)number;
                                DLLP_Conds[0].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }
            }

            node.FilterCond = DLLP_Conds;

            return node;
        }

        /// <summary>
        /// Cache for the TS1 conditions.
        /// </summary>
        static ProtocolInterface.SearchConditions[] TS1_Conds = null;
        /// <summary>
        /// Leaf node "TS1" under Link elements. Its node name, key and "Type" label are all "TS1".
        /// </summary>
        static ProtocolWrapper.StatisticStruct TS1_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "TS1";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("TS1"))
                node.Val = (int)StatisticMem["TS1"];

            if (TS1_Conds == null)
            {
                TS1_Conds = new ProtocolInterface.SearchConditions[1];
                TS1_Conds[0] = new ProtocolInterface.SearchConditions();
                TS1_Conds[0].FieldName = "Type";
                TS1_Conds[0].Type = ProtocolInterface.SearchType.Equal;
                TS1_Conds[0].Negate = true;

                ProtocolInterface.FieldInformation field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        if (kv.ToString() == "TS1")
                        {
                            TS1_Conds[0].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                TS1_Conds[0].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                TS1_Conds[0].Value = (ulong)number;
                                TS1_Conds[0].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }
            }

            node.FilterCond = TS1_Conds;

            return node;
        }
        /// <summary>
        /// Cache for the TS2 conditions.
        /// </summary>
        static ProtocolInterface.SearchConditions[] TS2_Conds = null;
        /// <summary>
        /// Leaf node "TS2" under Link elements. Its node name, key and "Type" label are all "TS2".
        /// </summary>
        static ProtocolWrapper.StatisticStruct TS2_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "TS2";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("TS2"))
                node.Val = (int)StatisticMem["TS2"];

            if (TS2_Conds == null)
            {
                TS2_Conds = new ProtocolInterface.SearchConditions[1];
                TS2_Conds[0] = new ProtocolInterface.SearchConditions();
                TS2_Conds[0].FieldName = "Type";
                TS2_Conds[0].Type = ProtocolInterface.SearchType.Equal;
                TS2_Conds[0].Negate = true;

                ProtocolInterface.FieldInformation field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        if (kv.ToString() == "TS2")
                        {
                            TS2_Conds[0].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                TS2_Conds[0].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                TS2_Conds[0].Value = (ulong)number;
                                TS2_Conds[0].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }
            }

            node.FilterCond = TS2_Conds;

            return node;
        }
        /// <summary>
        /// Cache for the Compliance conditions.
        /// </summary>
        static ProtocolInterface.SearchConditions[] Compliance_Conds = null;
        /// <summary>
        /// Leaf node "Compliance", counted under the key "Compliance". Its condition matches the
        /// longer "Type" label "Compliance Pattern".
        /// </summary>
        static ProtocolWrapper.StatisticStruct Compliance_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "Compliance";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("Compliance"))
                node.Val = (int)StatisticMem["Compliance"];

            if (Compliance_Conds == null)
            {
                Compliance_Conds = new ProtocolInterface.SearchConditions[1];
                Compliance_Conds[0] = new ProtocolInterface.SearchConditions();
                Compliance_Conds[0].FieldName = "Type";
                Compliance_Conds[0].Type = ProtocolInterface.SearchType.Equal;
                Compliance_Conds[0].Negate = true;

                ProtocolInterface.FieldInformation field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        if (kv.ToString() == "Compliance Pattern")
                        {
                            Compliance_Conds[0].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                Compliance_Conds[0].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                Compliance_Conds[0].Value = (ulong)number;
                                Compliance_Conds[0].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }
            }

            node.FilterCond = Compliance_Conds;

            return node;
        }
        /// <summary>
        /// Cache for the FTS conditions.
        /// </summary>
        static ProtocolInterface.SearchConditions[] FTS_Conds = null;
        /// <summary>
        /// Leaf node "FTS", counted under the key "FTS". Its condition matches the spelled-out
        /// "Type" label "Fast Training Sequence".
        /// </summary>
        static ProtocolWrapper.StatisticStruct FTS_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "FTS";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("FTS"))
                node.Val = (int)StatisticMem["FTS"];

            if (FTS_Conds == null)
            {
                FTS_Conds = new ProtocolInterface.SearchConditions[1];
                FTS_Conds[0] = new ProtocolInterface.SearchConditions();
                FTS_Conds[0].FieldName = "Type";
                FTS_Conds[0].Type = ProtocolInterface.SearchType.Equal;
                FTS_Conds[0].Negate = true;

                ProtocolInterface.FieldInformation field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        if (kv.ToString() == "Fast Training Sequence")
                        {
                            FTS_Conds[0].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                FTS_Conds[0].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                FTS_Conds[0].Value = (ulong)number;
                                FTS_Conds[0].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }
            }

            node.FilterCond = FTS_Conds;

            return node;
        }
        /// <summary>
        /// Cache for the EIDL conditions.
        /// </summary>
        static ProtocolInterface.SearchConditions[] EIDL_Conds = null;
        /// <summary>
        /// Leaf node "EIDL", counted under the key "EIDL". Its condition matches the "Type" label
        /// "Electrical Idle Ordered Set".
        /// </summary>
        static ProtocolWrapper.StatisticStruct EIDL_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "EIDL";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("EIDL"))
                node.Val = (int)StatisticMem["EIDL"];

            if (EIDL_Conds == null)
            {
                EIDL_Conds = new ProtocolInterface.SearchConditions[1];
                EIDL_Conds[0] = new ProtocolInterface.SearchConditions();
                EIDL_Conds[0].FieldName = "Type";
                EIDL_Conds[0].Type = ProtocolInterface.SearchType.Equal;
                EIDL_Conds[0].Negate = true;

                ProtocolInterface.FieldInformation field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        if (kv.ToString() == "Electrical Idle Ordered Set")
                        {
                            EIDL_Conds[0].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                EIDL_Conds[0].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                EIDL_Conds[0].Value = (ulong)number;
                                EIDL_Conds[0].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }
            }

            node.FilterCond = EIDL_Conds;

            return node;
        }
        /// <summary>
        /// Cache for the SKP conditions.
        /// </summary>
        static ProtocolInterface.SearchConditions[] SKP_Conds = null;
        /// <summary>
        /// Leaf node "SKP", counted under the key "SKP". Its condition matches the "Type" label
        /// "Skip Ordered Set".
        /// </summary>
        static ProtocolWrapper.StatisticStruct SKP_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "SKP";
            node.Val = 0;
            node.Child = null;

            if (StatisticMem.ContainsKey("SKP"))
                node.Val = (int)StatisticMem["SKP"];

            if (SKP_Conds == null)
            {
                SKP_Conds = new ProtocolInterface.SearchConditions[1];
                SKP_Conds[0] = new ProtocolInterface.SearchConditions();
                SKP_Conds[0].FieldName = "Type";
                SKP_Conds[0].Type = ProtocolInterface.SearchType.Equal;
                SKP_Conds[0].Negate = true;

                ProtocolInterface.FieldInformation field = proto.GetFieldType("Type", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        if (kv.ToString() == "Skip Ordered Set")
                        {
                            SKP_Conds[0].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                SKP_Conds[0].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                SKP_Conds[0].Value = (ulong)number;
                                SKP_Conds[0].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }
            }

            node.FilterCond = SKP_Conds;

            return node;
        }
        /// <summary>
        /// Cache for the Link elements branch's condition.
        /// </summary>
        static ProtocolInterface.SearchConditions[] Link_elements_Conds = null;
        /// <summary>
        /// Branch node "Link elements" over TS1, TS2, Compliance, FTS, EIDL and SKP. Its count is
        /// their sum unless a "Link elements" total is stored.
        /// </summary>
        static ProtocolWrapper.StatisticStruct Link_elements_Get(ProtocolInterface proto)
        {
            ProtocolWrapper.StatisticStruct node = new ProtocolWrapper.StatisticStruct();
            node.Name = "Link elements";
            node.Val = 0;
            // Six children fill positions 0 to 5 in the order of the calls below, and each count
            // is added as soon as its child is built.
            node.Child = new ProtocolWrapper.StatisticStruct[6];
            node.Child[0] = TS1_Get(proto);
            node.Val += node.Child[0].Val;
            node.Child[1] = TS2_Get(proto);
            node.Val += node.Child[1].Val;
            node.Child[2] = Compliance_Get(proto);
            node.Val += node.Child[2].Val;
            node.Child[3] = FTS_Get(proto);
            node.Val += node.Child[3].Val;
            node.Child[4] = EIDL_Get(proto);
            node.Val += node.Child[4].Val;
            node.Child[5] = SKP_Get(proto);
            node.Val += node.Child[5].Val;

            // The key contains a space, and a stored "Link elements" value replaces the sum of the
            // six leaf counts.
            if (StatisticMem.ContainsKey("Link elements"))
                node.Val = (int)StatisticMem["Link elements"];

            if (Link_elements_Conds == null)
            {
                Link_elements_Conds = new ProtocolInterface.SearchConditions[1];
                Link_elements_Conds[0] = new ProtocolInterface.SearchConditions();
                // The third branch also filters on "StartTag", this time on the known value
                // labelled "COM".
                Link_elements_Conds[0].FieldName = "StartTag";
                Link_elements_Conds[0].Type = ProtocolInterface.SearchType.Equal;
                Link_elements_Conds[0].Negate = true;

                ProtocolInterface.FieldInformation field = proto.GetFieldType("StartTag", 0);
                if (field != null)
                {
                    foreach (ProtocolInterface.FieldInformation.KnownValueType kv in field.KnownValues)
                    {
                        // A missing "COM" label leaves this entry with only its field name and
                        // flags, as with the other branches.
                        if (kv.ToString() == "COM")
                        {
                            Link_elements_Conds[0].ValueID = kv.ID;
                            if (kv.Number is byte[])
                            {
                                Link_elements_Conds[0].Value = GlobalFunctions.KnownValueToHexString(kv);
                            }
                            else
                            {
                                decimal number = decimal.Parse(kv.Number.ToString());
                                Link_elements_Conds[0].Value = (ulong)number;
                                Link_elements_Conds[0].Sign = (short)Math.Sign(number);
                            }
                        }
                    }
                }
            }

            node.FilterCond = Link_elements_Conds;

            return node;
        }

        /// <summary>
        /// Builds the full tree on demand. The root holds TLP, DLLP and Link elements at positions
        /// 0 to 2, and every count in it is read from the counter table at the time of the call.
        /// The first call also builds every cached condition array from proto.
        /// </summary>
        public static ProtocolWrapper.StatisticStruct Retrieve(ProtocolInterface proto)
        {
            // Only Child is set on the root. Its own Name, Val and FilterCond keep whatever the
            // new StatisticStruct starts with, so the root's Val is not a sum of the three
            // branches.
            ProtocolWrapper.StatisticStruct root = new ProtocolWrapper.StatisticStruct();
            root.Child = new ProtocolWrapper.StatisticStruct[3];
            // The branch getters run in this order, and each one fills its own subtree's caches on
            // first use. Later calls read only the counter table.
            root.Child[0] = TLP_Get(proto);
            root.Child[1] = DLLP_Get(proto);
            root.Child[2] = Link_elements_Get(proto);

            // The returned tree shares its condition arrays with the static caches, so all trees
            // returned by Retrieve point to the same condition objects.
            return root;
        }
	}
}
