/*
 * Four static checks test a completion status value against 0, 1, 2 and 4. On a match, each
 * increments one Statistics counter whose name joins the status with the completion kind, chosen
 * from TheVariables.TypeB (10 or 11) and bit 1 of TheVariables.Fmt. Any other TypeB counts
 * nothing, and a value that does not match changes no counter. Counting is a side effect of Check,
 * so every matching call counts again.
 */
using System;
namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
    // Value: SC
    public class Layer0Elem3Elem19Elem1Value1
    {
        /// <summary>
        /// Example: Value 0 with TypeB 11 and Fmt 3 has bit 1 set, so only SC_CplLkD is increased.
        /// </summary>
        public static bool Check(UInt32 Value, Variables TheVariables)
        {
            bool Result = Value == 0;

            // The four tests exclude each other, since TypeB and the Fmt bit each pick one of two
            // cases, so at most one counter moves.
            if (Result == true)
            {
                //Completion
                if (TheVariables.TypeB == 10 && (TheVariables.Fmt & 2) == 0)
                    Statistics.Increase("SC_Cpl");

                //Completion with data
                if (TheVariables.TypeB == 10 && (TheVariables.Fmt & 2) == 2)
                    Statistics.Increase("SC_CplD");

                //Completion Locked
                if (TheVariables.TypeB == 11 && (TheVariables.Fmt & 2) == 0)
                    Statistics.Increase("SC_CplLk");

                //Completion Locked with data
                if (TheVariables.TypeB == 11 && (TheVariables.Fmt & 2) == 2)
                    Statistics.Increase("SC_CplLkD");
            }
            return Result;
        }
    };

    // Value: UR
    public class Layer0Elem3Elem19Elem1Value2
    {
        public static bool Check(UInt32 Value, Variables TheVariables)
        {
            // Matches status 1 only.
            bool Result = Value == 1;

            if (Result == true)
            {
                //Completion
                if (TheVariables.TypeB == 10 && (TheVariables.Fmt & 2) == 0)
                    Statistics.Increase("UR_Cpl");

                //Completion with data
                if (TheVariables.TypeB == 10 && (TheVariables.Fmt & 2) == 2)
                    Statistics.Increase("UR_CplD");

                //Completion Locked
                if (TheVariables.TypeB == 11 && (TheVariables.Fmt & 2) == 0)
                    Statistics.Increase("UR_CplLk");

                //Completion Locked with data
                if (TheVariables.TypeB == 11 && (TheVariables.Fmt & 2) == 2)
                    Statistics.Increase("UR_CplLkD");
            }
            return Result;
        }

    };

    // Value: CRS
    public class Layer0Elem3Elem19Elem1Value3
    {
        public static bool Check(UInt32 Value, Variables TheVariables)
        {
            // Matches status 2; with Fmt 0 and TypeB 10 it counts CRS_Cpl.
            bool Result = Value == 2;

            if (Result == true) 
            {
                //Completion
                if (TheVariables.TypeB == 10 && (TheVariables.Fmt & 2) == 0)
                    Statistics.Increase("CRS_Cpl");

                //Completion with data
                if (TheVariables.TypeB == 10 && (TheVariables.Fmt & 2) == 2)
                    Statistics.Increase("CRS_CplD");

                //Completion Locked
                if (TheVariables.TypeB == 11 && (TheVariables.Fmt & 2) == 0)
                    Statistics.Increase("CRS_CplLk");

                //Completion Locked with data
                if (TheVariables.TypeB == 11 && (TheVariables.Fmt & 2) == 2)
                    Statistics.Increase("CRS_CplLkD");
            }
            return Result;
        }
    };

    // Value: CA
    public class Layer0Elem3Elem19Elem1Value4
    {
        public static bool Check(UInt32 Value, Variables TheVariables)
        {
            // Matches status 4, not 3; a value of 3 passes none of the four checks.
            bool Result = Value == 4;

            if (Result == true)
            {
                //Completion
                if (TheVariables.TypeB == 10 && (TheVariables.Fmt & 2) == 0)
                    Statistics.Increase("CA_Cpl");

                //Completion with data
                if (TheVariables.TypeB == 10 && (TheVariables.Fmt & 2) == 2)
                    Statistics.Increase("CA_CplD");

                //Completion Locked
                if (TheVariables.TypeB == 11 && (TheVariables.Fmt & 2) == 0)
                    Statistics.Increase("CA_CplLk");

                //Completion Locked with data
                if (TheVariables.TypeB == 11 && (TheVariables.Fmt & 2) == 2)
                    Statistics.Increase("CA_CplLkD");
            }
            // Returns the match result whether or not a counter was increased.
            return Result;
        }

    };
}
