/*
 * Builds a type 2 tagged record and reads it back. The record holds a name and surname, two dates,
 * a reason string and up to two optional date-plus-reason entries. Create starts an empty record
 * with the given IDC, then inserts fields 3 to 7 in that order, turning each An2k2011_Date into an
 * eight-digit year-month-day string. GetInfo looks up the same field numbers and parses those
 * strings back. The two methods share only the field-id constants, so any change to a tag or to a
 * value layout has to be made on both sides. Failures come back as NW_AN2K_ERRORS codes, most of
 * them after a ShowError call that names the step.
 */
using AN2K_NET_WRAPPER;
using An2k_Engine_Net_Wrapper;
using An2k_2011_NetWrapper;

namespace GbAnEngineExample_Console_Cs
{
    public class GB_AN_ENGINE_EXAMPLE_Record2 : An2kEngineNw_TaggedRecord
    {

        /// <summary>
        /// Field numbers inside record type 2, used by both Create and GetInfo. Field 3 holds two
        /// items (name, surname). Fields 4 and 5 (dates) and field 6 (reason) hold one item each.
        /// Field 7 holds one two-item subfield per police entry.
        /// </summary>
        public const int Rec2NameFieldId    = 3;
        public const int Rec2DobFieldId     = 4;
        public const int Rec2DocFieldId     = 5;
        public const int Rec2RsnFieldId     = 6;
        public const int Rec2PlrFieldId     = 7;

        /// <summary>
        /// Fills this record from the arguments and returns NW_AN2K_DLL_NO_ERROR or the first error
        /// met. name, surname, both dates and courtReportingReason must be non-null.
        /// policeRecordsArray may be null or empty; in both cases field 7 is left out entirely
        /// rather than written as an empty field.
        /// </summary>
        public int Create(int idc, string name, string surname, An2k2011_Date dateOfBirth,
         An2k2011_Date dateOfCourtReporting, string courtReportingReason, GB_AN_ENGINE_EXAMPLE_PoliceRecordStruct[] policeRecordsArray)
        {
            if ((name == null) || (surname == null) || (dateOfBirth == null) || (courtReportingReason == null) || (dateOfCourtReporting == null) || (courtReportingReason == null))
            {
		        return NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER;
            }

            // At most two police entries are accepted. Three or more are rejected before
            // CreateEmpty runs, so the record is not touched.
            if (policeRecordsArray != null && policeRecordsArray.Length > 0)
            {
		        if (policeRecordsArray.Length > 2)
                {
			        return NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER;
                }
            }

	        // CreateEmpty must come first: it starts the record as type 2 with the given IDC, and
	        // every InsertField below adds to that record. Create inserts no IDC field of its own,
	        // yet GetInfo requires one to be found.
	        int ret = CreateEmpty(NW_AN2K_KEYWORDS.RECORD_TYPE_ID_2, idc);
            if (ret != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
            {
		        GbAnEngineExample_Console_Cs.ShowError(ret, "GB_AN_ENGINE_EXAMPLE_Record2: CreateEmpty");
		        return ret;
            }

	        {
                // Each field is built in its own brace block so the names dummyField and strArray
                // can be reused. A failing step returns at once, and this method does not remove
                // the fields it has already inserted.
                An2kEngineNw_FieldForTaggedRecord dummyField = new An2kEngineNw_FieldForTaggedRecord();
                string[] strArray = new string[2];
                strArray[0] = name;
                strArray[1] = surname;
		        // Name and surname become two items of one field, in that order, and GetInfo reads
		        // them back by position 0 and 1.
		        ret = dummyField.CreateFromValues(NW_AN2K_KEYWORDS.RECORD_TYPE_ID_2,	Rec2NameFieldId, strArray);
		        if (ret != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
                {
			        GbAnEngineExample_Console_Cs.ShowError(ret, "GB_AN_ENGINE_EXAMPLE_Record2: dummyField.CreateFromValues");
			        return ret;
                }

		        ret = this.InsertField(dummyField);
		        if (ret != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
                {
			        GbAnEngineExample_Console_Cs.ShowError(ret, "GB_AN_ENGINE_EXAMPLE_Record2: InsertField");
			        return ret;
                }
	        }

	        {
                An2kEngineNw_FieldForTaggedRecord dummyField = new An2kEngineNw_FieldForTaggedRecord();
                string[] strArray = new string[1];
                // Dates are written as zero-padded YYYYMMDD. For example, 7 March 1985 gives
                // "1985" + "03" + "07" = "19850307", eight characters, which is the exact length
                // GetInfo checks before calling Parse.
                strArray[0] = dateOfBirth.Year.ToString("D4") + dateOfBirth.Month.ToString("D2") + dateOfBirth.Day.ToString("D2");
		        ret = dummyField.CreateFromValues(NW_AN2K_KEYWORDS.RECORD_TYPE_ID_2,	Rec2DobFieldId, strArray);
		        if (ret != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
                {
			        GbAnEngineExample_Console_Cs.ShowError(ret, "GB_AN_ENGINE_EXAMPLE_Record2: dummyField.CreateFromValues");
			        return ret;
                }

		        ret = this.InsertField(dummyField);
		        if (ret != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
                {
			        GbAnEngineExample_Console_Cs.ShowError(ret, "GB_AN_ENGINE_EXAMPLE_Record2: InsertField");
			        return ret;
                }
	        }

	        {
                An2kEngineNw_FieldForTaggedRecord dummyField = new An2kEngineNw_FieldForTaggedRecord();
                string[] strArray = new string[1];
                // Same eight-character layout as the date of birth, stored under field 5.
                strArray[0] = dateOfCourtReporting.Year.ToString("D4") + dateOfCourtReporting.Month.ToString("D2") + dateOfCourtReporting.Day.ToString("D2");
		        ret = dummyField.CreateFromValues(NW_AN2K_KEYWORDS.RECORD_TYPE_ID_2,	Rec2DocFieldId, strArray);
		        if (ret != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
                {
			        GbAnEngineExample_Console_Cs.ShowError(ret, "GB_AN_ENGINE_EXAMPLE_Record2: dummyField.CreateFromValues");
			        return ret;
                }

		        ret = this.InsertField(dummyField);
		        if (ret != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
                {
			        GbAnEngineExample_Console_Cs.ShowError(ret, "GB_AN_ENGINE_EXAMPLE_Record2: InsertField");
			        return ret;
                }
	        }

	        {
                An2kEngineNw_FieldForTaggedRecord dummyField = new An2kEngineNw_FieldForTaggedRecord();
                string[] strArray = new string[1];
                // The reason text is stored unchanged as the single item of field 6.
                strArray[0] = courtReportingReason;
		        ret = dummyField.CreateFromValues(NW_AN2K_KEYWORDS.RECORD_TYPE_ID_2,	Rec2RsnFieldId, strArray);
		        if (ret != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
                {
			        GbAnEngineExample_Console_Cs.ShowError(ret, "GB_AN_ENGINE_EXAMPLE_Record2: dummyField.CreateFromValues");
			        return ret;
                }

		        ret = this.InsertField(dummyField);
		        if (ret != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
                {
			        GbAnEngineExample_Console_Cs.ShowError(ret, "GB_AN_ENGINE_EXAMPLE_Record2: InsertField");
			        return ret;
                }
	        }

	        // Field 7 is created only when there is at least one entry. It starts empty and gets
	        // one subfield per entry, in array order.
	        if (policeRecordsArray != null && policeRecordsArray.Length > 0)
            {
                An2kEngineNw_FieldForTaggedRecord dummyField = new An2kEngineNw_FieldForTaggedRecord();
		        ret = dummyField.CreateEmpty(NW_AN2K_KEYWORDS.RECORD_TYPE_ID_2,	Rec2PlrFieldId);
		        if (ret != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
                {
			        GbAnEngineExample_Console_Cs.ShowError(ret, "GB_AN_ENGINE_EXAMPLE_Record2: CreateEmpty field");
			        return ret;
                }

		        for (int i = 0; i < policeRecordsArray.Length; i++)
                {
			        An2kEngineNw_SubfieldForTaggedRecord dummySub = new An2kEngineNw_SubfieldForTaggedRecord();
                    string[] strArray = new string[2];
                    // Each subfield holds two items: the entry's date in the same YYYYMMDD form,
                    // then its reason string. The array elements and their dor are read directly,
                    // so every element must be non-null.
                    strArray[0] = policeRecordsArray[i].dor.Year.ToString("D4") + policeRecordsArray[i].dor.Month.ToString("D2") + policeRecordsArray[i].dor.Day.ToString("D2");
                    strArray[1] = policeRecordsArray[i].rsr;
			        ret = dummySub.CreateFromValues(strArray);
			        if (ret != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
                    {
				        GbAnEngineExample_Console_Cs.ShowError(ret, "GB_AN_ENGINE_EXAMPLE_Record2: CreateFromValues subfield");
				        return ret;
                    }

			        ret = dummyField.InsertSubfield(dummySub);
			        if (ret != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
                    {
				        GbAnEngineExample_Console_Cs.ShowError(ret, "GB_AN_ENGINE_EXAMPLE_Record2: InsertSubfield");
				        return ret;
                    }
            	}

		        // The field is inserted only after all its subfields were added, so a subfield
		        // failure returns before any field 7 reaches the record.
		        ret = this.InsertField(dummyField);
		        if (ret != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
                {
			        GbAnEngineExample_Console_Cs.ShowError(ret, "GB_AN_ENGINE_EXAMPLE_Record2: InsertField");
			        return ret;
                }
            }

	        return NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR;
        }

        /// <summary>
        /// Reads the record's fields into the out parameters and returns NW_AN2K_DLL_NO_ERROR on
        /// success. Fields are read in the order IDC, name, dob, doc, reason, police entries, and
        /// the method stops at the first problem. Values read before that point stay set for the
        /// caller.
        /// </summary>
        public int GetInfo(out int idc, out string name, out string surname,
                           out An2k2011_Date dob, out An2k2011_Date doc,
                           out string reason, out GB_AN_ENGINE_EXAMPLE_PoliceRecordStruct[] polRecArray)
        {
            // Every out parameter gets a default first, so an early return leaves null, or -1 for
            // idc, in each part not yet read.
            name = null;
            surname = null;
            dob = null;
            idc = -1;
            doc = null;
            reason = null;
            polRecArray = null;

            //IDC
            An2kEngineNw_FieldForTaggedRecord fieldPtr = SearchField(NW_AN2K_KEYWORDS.RECORD_TYPE_ID_2_FIELD_IDC);
	        if (fieldPtr == null)
            {
		        GbAnEngineExample_Console_Cs.ShowError(NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER, "GB_AN_ENGINE_EXAMPLE_Record2: SearchField IDC");
		        return NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER;
            }

            string[] strArray;
            // When GetValuesFromItems fails, its own code is passed to ShowError, but the method
            // returns NW_AN2K_DLL_BAD_PARAMETER. Every field below maps errors the same way,
            // whereas Parse failures return Parse's own code.
            int ret = fieldPtr.GetValuesFromItems(out strArray);
	        if (ret != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
            {
		        GbAnEngineExample_Console_Cs.ShowError(ret, "GB_AN_ENGINE_EXAMPLE_Record2: GetValuesFromItems IDC");
		        return NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER;
            }

	        if (strArray == null || strArray.Length < 1)
            {
		        GbAnEngineExample_Console_Cs.ShowError(NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER, "GB_AN_ENGINE_EXAMPLE_Record2: GetValuesFromItems IDC");
		        return NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER;
            }

            // The first item must parse as an int, e.g. "12" gives idc 12. A non-numeric value
            // returns NW_AN2K_DLL_BAD_PARAMETER without a ShowError call and leaves idc at 0,
            // since TryParse writes 0 on failure.
            if (!int.TryParse(strArray[0], out idc))
             return NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER;

            //NAME
            fieldPtr = SearchField(Rec2NameFieldId);
	        if (fieldPtr == null)
            {
		        GbAnEngineExample_Console_Cs.ShowError(NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER, "GB_AN_ENGINE_EXAMPLE_Record2: SearchField NAME");
		        return NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER;
            }

            ret = fieldPtr.GetValuesFromItems(out strArray);
	        if (ret != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
            {
		        GbAnEngineExample_Console_Cs.ShowError(ret, "GB_AN_ENGINE_EXAMPLE_Record2: GetValuesFromItems NAME");
		        return NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER;
            }

	        // The name field needs at least two items. Only the first two are used, as name and
	        // surname, and any further items are ignored.
	        if (strArray == null || strArray.Length < 2)
            {
		        GbAnEngineExample_Console_Cs.ShowError(NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER, "GB_AN_ENGINE_EXAMPLE_Record2: GetValuesFromItems NAME");
		        return NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER;
            }

	        name = strArray[0];
	        surname = strArray[1];

            //DOB
            fieldPtr = SearchField(Rec2DobFieldId);
	        if (fieldPtr == null)
            {
		        GbAnEngineExample_Console_Cs.ShowError(NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER, "GB_AN_ENGINE_EXAMPLE_Record2: SearchField DOB");
		        return NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER;
            }

            ret = fieldPtr.GetValuesFromItems(out strArray);
	        if (ret != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
            {
		        GbAnEngineExample_Console_Cs.ShowError(ret, "GB_AN_ENGINE_EXAMPLE_Record2: GetValuesFromItems DOB");
		        return NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER;
            }
	        // The value must be exactly eight characters, matching the YYYYMMDD string Create
	        // writes. Any other length is rejected before Parse is tried; for example, "1985037"
	        // fails here and never reaches Parse.
	        if (strArray == null || strArray.Length < 1 || strArray[0].Length != 8)
            {
		        GbAnEngineExample_Console_Cs.ShowError(NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER, "GB_AN_ENGINE_EXAMPLE_Record2: parameter not conform for DOB");
		        return NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER;
            }
            // dob is assigned before Parse runs, so if Parse fails the caller still receives a
            // non-null dob together with the error code.
            dob = new An2k2011_Date();
            ret = dob.Parse(strArray[0]);
	        if (ret != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
            {
		        GbAnEngineExample_Console_Cs.ShowError(ret, "GB_AN_ENGINE_EXAMPLE_Record2:  dob.Parse for DOB");
		        return ret;
            }

            //DOC
            fieldPtr = SearchField(Rec2DocFieldId);
	        if (fieldPtr == null)
            {
		        GbAnEngineExample_Console_Cs.ShowError(NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER, "GB_AN_ENGINE_EXAMPLE_Record2: SearchField DOC");
		        return NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER;
            }

            ret = fieldPtr.GetValuesFromItems(out strArray);
	        if (ret != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
            {
		        GbAnEngineExample_Console_Cs.ShowError(ret, "GB_AN_ENGINE_EXAMPLE_Record2: GetValuesFromItems DOC");
		        return NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER;
            }
	        // Field 5 gets the same length check and parsing as field 4, with doc as the target.
	        if (strArray == null || strArray.Length < 1 || strArray[0].Length != 8)
            {
		        GbAnEngineExample_Console_Cs.ShowError(NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER, "GB_AN_ENGINE_EXAMPLE_Record2: parameter not conform for DOC");
		        return NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER;
            }
            doc = new An2k2011_Date();
            ret = doc.Parse(strArray[0]);
	        if (ret != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
            {
		        GbAnEngineExample_Console_Cs.ShowError(ret, "GB_AN_ENGINE_EXAMPLE_Record2:  dob.Parse for DOC");
		        return ret;
            }


            //RSN
            fieldPtr = SearchField(Rec2RsnFieldId);
	        if (fieldPtr == null)
            {
		        GbAnEngineExample_Console_Cs.ShowError(NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER, "GB_AN_ENGINE_EXAMPLE_Record2: SearchField RSN");
		        return NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER;
            }

            ret = fieldPtr.GetValuesFromItems(out strArray);
	        if (ret != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
            {
		        GbAnEngineExample_Console_Cs.ShowError(ret, "GB_AN_ENGINE_EXAMPLE_Record2: GetValuesFromItems RSN");
		        return NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER;
            }

	        if (strArray == null || strArray.Length < 1)
            {
		        GbAnEngineExample_Console_Cs.ShowError(NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER, "GB_AN_ENGINE_EXAMPLE_Record2: GetValuesFromItems RSN");
		        return NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER;
            }
	        // Only the first item is kept as the reason.
	        reason = strArray[0];

            //PLR
            fieldPtr = SearchField(Rec2PlrFieldId);
            // Field 7 is optional: when SearchField finds nothing, polRecArray stays null and the
            // method still succeeds.
            if (fieldPtr != null)
            {
                An2kEngineNw_SubfieldForTaggedRecord[] subfieldsList = fieldPtr.GetSubfields();
                // An existing field with no subfields also leaves polRecArray null, so the caller
                // sees the same result as for a missing field.
                if (subfieldsList.Length > 0)
	            {
		            // One holder per subfield, in subfield order. No limit of two is applied here,
		            // so every subfield the record holds is read.
		            polRecArray = new GB_AN_ENGINE_EXAMPLE_PoliceRecordStruct[subfieldsList.Length];
		            for (int i = 0; i < subfieldsList.Length; i++)
		            {
			            string[] strTmpArray;
                        ret = subfieldsList[i].GetValuesFromItems(out strTmpArray);
			            if (ret != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
                        {
				            GbAnEngineExample_Console_Cs.ShowError(ret, "GB_AN_ENGINE_EXAMPLE_Record2: subfieldsList[i] GetValuesFromItems PLR");
				            return ret;
                        }

                        // Each subfield needs at least a date item and a reason item. Unlike
                        // fields 4 and 5, the date gets no length check here and goes straight to
                        // Parse.
                        if (strTmpArray.Length < 2)
                        {
				            GbAnEngineExample_Console_Cs.ShowError(NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER, "GB_AN_ENGINE_EXAMPLE_Record2: subfieldsList[i] GetValuesFromItems strArray.Length < 2 PLR");
				            return NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER;
                        }

                        // The holder's constructor already creates a dor; it is replaced here with
                        // a new An2k2011_Date, which Parse then fills.
                        polRecArray[i] = new GB_AN_ENGINE_EXAMPLE_PoliceRecordStruct();
                        polRecArray[i].dor = new An2k2011_Date();
			            ret = polRecArray[i].dor.Parse(strTmpArray[0]);
			            if (ret != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
                        {
				            GbAnEngineExample_Console_Cs.ShowError(ret, "GB_AN_ENGINE_EXAMPLE_Record2: dor.Parse for PLR");
				            return ret;
                        }
			            polRecArray[i].rsr = strTmpArray[1];
                    }
                }
            }

            // Reaching this point means the IDC and fields 3 to 6 were all read. Field 7 may or
            // may not have filled polRecArray.
            return NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR;
        }
    }
} // namespace GbAnEngineExample_Console_Cs
