/*
 * Carries the printer, page layout, data source and print-run settings of one label document as
 * public fields, with defaults filled in by the constructor. Being marked Serializable, an
 * instance can be written and read by serializers that honor that attribute.
 */
using System;
using System.Windows.Forms;

namespace LannoVel
{
    [Serializable]
    public class LabelParameter
    {
        public string printerName;
        public int printerDPI;
        public int printSpeed;
        public int printDarkness;
        public bool labelhavegap;
        public int pageDirection;
        public float labelwidth;
        public float labelheight;
        public float labelcolumngap;
        public float labelrowgap;
        public int labelcolumnnum;
        public int labelrownum;

        public float leftoffset;
        public float topoffset;
        public float pageleftedges;
        public float pagerightedges;
        public int pagestartlocation;
        public int pagelabelorder;

        public int labelshape;


        public int databasetype;
        public string databasefilename;
        public int sheetselectedindex;
        public bool isFirstRowColumn;
        public int splitsymboltype;
        public string splitsymbolstring;
        public int databaseselectedrowindex;
        public string datasourcename;
        public string loginname;
        public string loginpass;
        public string selectedtablename;


        public int printnum;
        public int copynum;
        public int currentDatabaseRecordIndex;
        public bool recordsusedtips;
        public bool renewvar;
        public bool copynumfromdatabase;
        public int databasefield;
        public bool reverse;
        public bool mirrorprint;

        public int LabelObjectListLength;
        public int selectedIndexLength;
        public int printerdrvdataLength;

        public string filepassword;
        public int filepasswordhowtouse;//密码 
        public int filepermissions;//权限，访问权限，编辑权限，打印权限
        public int printorder;//打印顺序

        public LabelParameter()
        {
            // The default printer name is looked up in the localized string table by a numeric key
            // instead of being a fixed literal.
            printerName = LocalizedText.StringTable.GetString(174584);

            // Together these defaults give a 104 by 75 label, one column by one row per page, with
            // a spacing of 2 between labels.
            printerDPI = 203;
            printSpeed = 4;
            printDarkness = 10;
            labelhavegap = true;
            pageDirection = 1;
            labelwidth = 104.0f;
            labelheight = 75.0f;
            labelcolumngap = 2.0f;
            labelrowgap = 2.0f;
            labelcolumnnum = 1;
            labelrownum = 1;

            databasefilename = "";
            // Starting at -1, a value no list index can take, means no sheet counts as chosen
            // until one is picked.
            sheetselectedindex = -1;
            isFirstRowColumn = true;
            splitsymboltype = 0;
            splitsymbolstring = ",";
            datasourcename = "";
            loginname = "";
            loginpass = "";
            selectedtablename = "";

            printnum = 1;
            copynum = 1;
            // The record index starts at 1, not 0 or -1 as the sheet index does.
            currentDatabaseRecordIndex = 1;
            recordsusedtips = true;
            renewvar = true;

            // String fields are set to empty rather than null. Fields left out here, such as
            // databaseselectedrowindex or the Length counters, keep the runtime default of 0,
            // false or null.
            filepassword = "";
        }
    }
}
