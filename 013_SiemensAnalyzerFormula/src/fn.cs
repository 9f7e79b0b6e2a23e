/*
 * Implements the custom functions that formulas call through the Bestcode MathParser IFunction
 * interface. Most Run methods work the same way: they read arguments by position based on how many
 * were passed, and fall back to Formula's current application or stream when those are left out.
 * On the first call, each loads a table through Formula._dbconnection into a static Formula field,
 * and later calls reuse it. It then filters that table with DataTable.Select and returns the
 * single matching value as a double, throwing when no row or several rows match. NormFn instead
 * sums buffered values from Formula._tblResults and writes normalized percentages back into those
 * rows, using Formula._resultlist and Formula._normvalues as shared working lists.
 */
using System;
using System.Data;


using Bestcode.MathParser;
using Siemens.MelveTra.GC.DbAccess;
using System.Globalization;

namespace Siemens.Analyzer.Formula
{
    /// <summary>
    /// GroupResFn  - Returns a Group QC result value
    /// takes 4-6 parameters:
    /// optional application id, optional stream id, method id, channel, group id, attribute
    /// </summary>
    class  GroupResultFn: IFunction
    {                
        /// <summary>
        /// Calculates and returns the result as a double
        /// </summary>
        /// <param name="p">parameters</param>
        /// <returns>IConvertible</returns>
        public IConvertible Run(IParameter[] p)
        {   
            // The application and stream start from Formula's current context; only the 6-argument
            // form replaces the application, and the 5- and 6-argument forms replace the stream.
            int appId = Formula._currentApplication;
            int strmId = Formula._currentStream;
  
            int methodId = 0;
            int chan = 0;
            int grpId=0;
            string attrib="";
            double grpresvalue=0;

            //which type of function people entered
            if(p.Length==4) // no stream id
            {
                // With 4 arguments the order is method, channel, group, attribute, even though the
                // assignments are written out of order; for example GroupResFn(2, 1, 7, "x") gives
                // method 2, channel 1, group 7, attribute x.
                grpId = p[2].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);	                
                chan = p[1].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);	                
                methodId = p[0].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);	
                attrib = p[3].GetValue().ToString();
            }
            else if(p.Length==5)
            {
                // With 5 arguments the stream id comes first, and the application stays at the
                // current one.
                strmId = p[0].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);
                methodId = p[1].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);	
                chan = p[2].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);	                
                grpId = p[3].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);	                
                attrib = p[4].GetValue().ToString();
            }
            else if(p.Length==6)
            {
                // With 6 arguments both the application and the stream are given explicitly,
                // followed by the same four values as the 4-argument form.
                appId = p[0].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);
                strmId = p[1].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);
                methodId = p[2].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);	
                chan = p[3].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);	                
                grpId = p[4].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);	                
                attrib = p[5].GetValue().ToString();
            }
            else 
            {
                // Any other count, including zero, throws before the database is touched.
                throw new Exception("GroupResFn requires 4-6 parameters.");		
            }

            // The table is built only while the shared field is null, so every later call,
            // whatever its keys, filters the same in-memory rows.
            if (Formula._tblResGroup==null)
            {
                // The five key columns are selected first, then each name in
                // Formula._GroupResAttributes, so only those attribute names can pass the column
                // check below.
                SqlSelectBuilder sql=new SqlSelectBuilder("ezchrom_result_group");
                sql.AddSelectField("application_id");
                sql.AddSelectField("stream_id");
                sql.AddSelectField("method_id");
                sql.AddSelectField("channel");
                sql.AddSelectField("group_id");
                foreach(string s in Formula._GroupResAttributes)
                {
                    sql.AddSelectField(s);
                }
                // The loaded table is stored on Formula rather than in a local, so that later
                // calls share it.
                Formula._tblResGroup=Formula._dbconnection.CreateActiveTable(sql);
            }
            // check if attribute exists in the table
            if(!Formula._tblResGroup.Columns.Contains(attrib))
            {
                // Checking the column first turns an unknown attribute into this message instead
                // of a failure when the row is indexed.
                throw new Exception("GroupResFn does not contain column "+attrib);		
            }

            DataRow[] rows;
            // All five keys must match. They are integers, so the filter text holds only numbers,
            // for example "application_id = 1 and  stream_id =2 and method_id = 3 ...".
            rows=Formula._tblResGroup.Select("application_id = "+appId.ToString()+ " and  stream_id ="+ strmId.ToString() +" and method_id = "+methodId.ToString()+" and channel = "+chan.ToString()+" and group_id = "+grpId.ToString());
            // Exactly one row is accepted; zero rows and duplicate keys both end in the "no Group
            // Result" exception. The value is parsed with Double.Parse under the current culture.
            if(rows.Length==1)
            {
                // A DBNull attribute throws rather than counting as zero.
                if(rows[0].IsNull(attrib))
                {
                    throw new Exception("GroupResFn: null value for group result" + grpId);		
                }
                else
                    grpresvalue=Double.Parse(rows[0][attrib].ToString()); 
            }
            else
                throw new Exception("GroupResFn: no Group Result "+grpId); // if it doesn't exist

            // The double is boxed and returned as IConvertible for the parser.
            return (IConvertible)grpresvalue;
        }

        /// <summary>
        /// Returns -1 for the parser, and Run checks the argument count itself.
        /// </summary>
        public int GetNumberOfParams()
        {
            return -1;
        }
    }

    /// <summary>
    /// CalPeakFn  - Returns a peak value from the calpeak table
    /// takes 4-5 parameters:
    /// optional application id, method id, channel, peak id, attribute
    /// </summary>
    class  CalpeakFn: IFunction
    {                
        /// <summary>
        /// Calculates and returns the result as a double
        /// </summary>
        /// <param name="p">parameters</param>
        /// <returns>IConvertible</returns>
        public IConvertible Run(IParameter[] p)
        {   
            // Only the application has a default here; the calpeak lookup has no stream key.
            int appId = Formula._currentApplication;
  
            int methodId = 0;
            int chan = 0;
            int calId=0;
            string attrib="";
            double calpeakvalue=0;

            //which type of function people entered
            if(p.Length==4) // no application id
            {
                // With 4 arguments the order is method, channel, cal id, attribute.
                calId = p[2].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);	                
                chan = p[1].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);	                
                methodId = p[0].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);	
                attrib = p[3].GetValue().ToString();
            }
            else if(p.Length==5)
            {
                // With 5 arguments the application id comes first.
                appId = p[0].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);
                methodId = p[1].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);	
                chan = p[2].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);	                
                calId = p[3].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);	                
                attrib = p[4].GetValue().ToString();
            }
            else 
            {
                // Any count other than 4 or 5 ends here.
                throw new Exception("PeakFn requires 4-5 parameters.");		
            }

            // ref_type is loaded but is not used in the filter below. Rows that share application,
            // method, channel and cal id but differ in ref_type therefore give more than one match
            // and throw.
            if (Formula._tblCalpeak==null)
            {
                SqlSelectBuilder sql=new SqlSelectBuilder("calpeak");
                sql.AddSelectField("application_id");
                sql.AddSelectField("method_id");
                sql.AddSelectField("channel");
                sql.AddSelectField("ref_type");
                sql.AddSelectField("cal_id");
                foreach(string s in Formula._PeakAttributes)
                {
                    sql.AddSelectField(s);
                }
                // The table is cached on Formula for the following calls.
                Formula._tblCalpeak=Formula._dbconnection.CreateActiveTable(sql);
            }
            // check if attribute exists in the table
            if(!Formula._tblCalpeak.Columns.Contains(attrib))
            {
                // Only key columns and names from Formula._PeakAttributes exist in the table, so
                // any other attribute is rejected here.
                throw new Exception("PeakFn does not contain column "+attrib);		
            }

            DataRow[] rows;
            // Four keys are matched: application, method, channel and cal_id.
            rows=Formula._tblCalpeak.Select("application_id = "+appId.ToString()
                            +" and method_id = "+methodId.ToString()
                            + " and channel = "+chan.ToString()
                            + " and cal_id = "+calId.ToString());
            // One row is required; otherwise the "no Peak" exception is raised.
            if(rows.Length==1)
            {
                // A DBNull in the requested column throws; otherwise the text is parsed with the
                // current culture.
                if(rows[0].IsNull(attrib))
                {
                    throw new Exception("CalPeakFn: null value for peak" + calId);		
                }
                else
                    calpeakvalue=Double.Parse(rows[0][attrib].ToString()); 
            }
            else
                throw new Exception("PeakFn: no Peak "+calId); // if it doesn't exist

            // The parsed value is boxed as IConvertible.
            return (IConvertible)calpeakvalue;
        }

        /// <summary>
        /// Returns -1, and Run enforces 4 or 5 arguments.
        /// </summary>
        public int GetNumberOfParams()
        {
            return -1;
        }
    }

    /// <summary>
    /// CalgroupFn  - Returns a group value from the calgroup table
    /// takes 4-5 parameters:
    /// optional application id, method id, channel, cal id, attribute
    /// </summary>
    class  CalgroupFn: IFunction
    {                
        /// <summary>
        /// Calculates and returns the result as a double
        /// </summary>
        /// <param name="p">parameters</param>
        /// <returns>IConvertible</returns>
        public IConvertible Run(IParameter[] p)
        {   
            // As in the calpeak lookup, only the application defaults to Formula's current
            // context.
            int appId = Formula._currentApplication;
  
            int methodId = 0;
            int chan = 0;
            int calId=0;
            string attrib="";
            double calgroupvalue=0;

            //which type of function people entered
            if(p.Length==4) // no application id
            {
                // With 4 arguments the order is method, channel, cal id, attribute.
                calId = p[2].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);	                
                chan = p[1].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);	                
                methodId = p[0].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);	
                attrib = p[3].GetValue().ToString();
            }
            else if(p.Length==5)
            {
                // With 5 arguments the application id comes first.
                appId = p[0].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);
                methodId = p[1].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);	
                chan = p[2].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);	                
                calId = p[3].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);	                
                attrib = p[4].GetValue().ToString();
            }
            else 
            {
                // Other counts throw with this message.
                throw new Exception("GroupFn requires 4-5 parameters.");		
            }

            // The calgroup table is loaded once, with the names in Formula._GroupAttributes as the
            // attribute columns.
            if (Formula._tblCalgroup==null)
            {
                SqlSelectBuilder sql=new SqlSelectBuilder("calgroup");
                sql.AddSelectField("application_id");
                sql.AddSelectField("method_id");
                sql.AddSelectField("channel");
                sql.AddSelectField("ref_type");
                sql.AddSelectField("cal_id");
                foreach(string s in Formula._GroupAttributes)
                {
                    sql.AddSelectField(s);
                }
                // The table is cached in Formula._tblCalgroup.
                Formula._tblCalgroup=Formula._dbconnection.CreateActiveTable(sql);
            }
            // check if attribute exists in the table
            if(!Formula._tblCalgroup.Columns.Contains(attrib))
            {
                // An attribute outside the loaded columns is rejected before filtering.
                throw new Exception("GroupFn does not contain column "+attrib);		
            }

            DataRow[] rows;
            // ref_type is selected but not filtered on, so two rows that differ only by ref_type
            // count as a duplicate and throw below.
            rows=Formula._tblCalgroup.Select("application_id = "
                            +appId.ToString() + " and method_id = "+methodId.ToString()
                            + " and channel = "+chan.ToString()
                            + " and cal_id = "+calId.ToString());
            // Exactly one match is needed.
            if(rows.Length==1)
            {
                // A DBNull value throws; a present value is parsed with the current culture.
                if(rows[0].IsNull(attrib))
                {
                    throw new Exception("GroupFn: null value for group result" + calId);		
                }
                else
                    calgroupvalue=Double.Parse(rows[0][attrib].ToString()); 
            }
            else
                throw new Exception("GroupFn: no Group "+calId); // if it doesn't exist

            // Returned boxed as IConvertible.
            return (IConvertible)calgroupvalue;
        }

        /// <summary>
        /// Returns -1, and the count check lives in Run.
        /// </summary>
        public int GetNumberOfParams()
        {
            return -1;
        }
    }

    /// <summary>
    /// CallevelFn  - Returns a level value from the calibration_level table
    /// takes 6-7 parameters:
    /// optional application id, method id, channel, ref type, cal id, level, attribute
    /// </summary>
    class  CallevelFn: IFunction
    {                
        /// <summary>
        /// Calculates and returns the result as a double
        /// </summary>
        /// <param name="p">parameters</param>
        /// <returns>IConvertible</returns>
        public IConvertible Run(IParameter[] p)
        {   
            // Only the application defaults to the current one.
            int appId = Formula._currentApplication;
  
            int methodId = 0;
            int chan = 0;
            int calId=0;
            int reftype=0;
            int levelNum=0;
            string attrib="";
            double calvalue=0;

            //which type of function people entered
            if(p.Length==6) // no application id
            {
                // With 6 arguments the order is method, channel, ref type, cal id, level,
                // attribute.
                methodId = p[0].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);	                
                chan = p[1].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);	
                reftype = p[2].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);
                calId = p[3].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);	                
                // The level argument is reduced by one before it is matched against the level
                // column, so an argument of 3 selects rows with level = 2.
                levelNum = p[4].GetValue().ToInt32(NumberFormatInfo.InvariantInfo)-1;
                attrib = p[5].GetValue().ToString();
            }
            else if(p.Length==7)
            {
                // The 7-argument form puts the application id first and reduces the level by one
                // in the same way.
                appId = p[0].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);
                methodId = p[1].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);	                
                chan = p[2].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);	
                reftype = p[3].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);
                calId = p[4].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);	                
                levelNum = p[5].GetValue().ToInt32(NumberFormatInfo.InvariantInfo)-1;
                attrib = p[6].GetValue().ToString();
            }
            else 
            {
                // Counts other than 6 or 7 throw.
                throw new Exception("CallevelFn requires 6-7 parameters.");		
            }

            // The calibration_level table adds level to the key columns, and its attributes come
            // from Formula._LevelAttributes.
            if (Formula._tblCallevel==null)
            {
                SqlSelectBuilder sql=new SqlSelectBuilder("calibration_level");
                sql.AddSelectField("application_id");
                sql.AddSelectField("method_id");
                sql.AddSelectField("channel");
                sql.AddSelectField("ref_type");
                sql.AddSelectField("cal_id");
                sql.AddSelectField("level");
                foreach(string s in Formula._LevelAttributes)
                {
                    sql.AddSelectField(s);
                }
                // The table is cached on Formula for the following calls.
                Formula._tblCallevel=Formula._dbconnection.CreateActiveTable(sql);
            }
            // check if attribute exists in the table
            if(!Formula._tblCallevel.Columns.Contains(attrib))
            {
                // An unknown attribute is rejected before filtering.
                throw new Exception("LevelFn does not contain column "+attrib);		
            }

            DataRow[] rows;
            // Unlike the calpeak and calgroup lookups, this filter includes ref_type, so six keys
            // must match.
            rows=Formula._tblCallevel.Select("application_id = "+appId.ToString()
                            +" and method_id = "+methodId.ToString()
                            + " and channel = "+chan.ToString()
                            + " and ref_type ="+reftype.ToString()
                            +" and cal_id = "+calId.ToString()
                            +" and level = "+levelNum.ToString());
            // One row is required; none or several rows throw.
            if(rows.Length==1)
            {
                if(rows[0].IsNull(attrib))
                {
                    // The messages show the reduced level, so a request for level 3 reports level
                    // 2.
                    throw new Exception("LevelFn: null value for peak " + calId+ " for level "+levelNum);		
                }
                else
                    calvalue=Double.Parse(rows[0][attrib].ToString()); 
            }
            else
                throw new Exception("LevelFn: no Peak "+calId+" for level "+ levelNum); // if it doesn't exist

            // Returned boxed as IConvertible.
            return (IConvertible)calvalue;
        }

        /// <summary>
        /// Returns -1, and Run validates the count.
        /// </summary>
        public int GetNumberOfParams()
        {
            return -1;
        }
    }

    /// <summary>
    /// ExRFn  - Returns an external result value
    /// takes 4 parameters:
    /// analysis_id, remote_application_name , remote_stream_name,  result number
    /// </summary>
    class  ExResFn: IFunction
    {                
        /// <summary>
        /// Calculates and returns the result as a double
        /// </summary>
        /// <param name="p">parameters</param>
        /// <returns>IConvertible</returns>
        public IConvertible Run(IParameter[] p)
        {   
        
            // No value comes from Formula's current context here; all four keys must be passed.
            int anlzId = 0;
            int resindex = 0;
            // remAppName and remStrName hold integers and are matched numerically against the
            // remapp and remstr columns.
            int remAppName = 0;
            int remStrName = 0 ;
            double extresvalue = 0;

            // Only exactly 4 arguments are accepted, in the order analysis id, remapp, remstr,
            // result number.
            if(p.Length==4)
            {

                anlzId = p[0].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);
                remAppName = p[1].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);
                remStrName = p[2].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);	
                resindex = p[3].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);		
            }
            else
            {
                // Any other count throws.
                throw new Exception("ExRFn requires 4 parameters.");		
            }

           
        
            // The extresult table is loaded once with a fixed column list, and the returned value
            // always comes from saved_value.
            if (Formula._tblExResults==null) // haven't been retrieved
            {
                SqlSelectBuilder sql=new SqlSelectBuilder("extresult");
                sql.AddSelectField("anlz_id");
                sql.AddSelectField("remapp");
                sql.AddSelectField("remstr");
                sql.AddSelectField("resnum");
                sql.AddSelectField("saved_value");
                Formula._tblExResults=Formula._dbconnection.CreateActiveTable(sql);
            }

            DataRow[] rows;
            // All four keys must match.
            rows=Formula._tblExResults.Select("anlz_id = "+anlzId.ToString()
                + " and remapp = "+remAppName.ToString()
                + " and  remstr ="+ remStrName.ToString()
                + " and resnum = "+resindex.ToString());

            // Exactly one row is accepted; otherwise the "no external Result" exception is raised.
            if(rows.Length==1)
            {
                // A DBNull saved_value throws; otherwise it is parsed with the current culture.
                if(rows[0].IsNull("saved_value"))
                {
                    throw new Exception("ExRFn: null value for external result "+resindex);
                }
                else
                    extresvalue= Double.Parse(rows[0]["saved_value"].ToString()); 
            }
            else
                throw new Exception("ExRFn: no external Result "+resindex);

            // Returned boxed as IConvertible.
            return (IConvertible)extresvalue;
        }

        /// <summary>
        /// Returns -1, and Run enforces exactly 4 arguments.
        /// </summary>
        public int GetNumberOfParams()
        {
            return -1;
        }
    }

    /// <summary>
    /// PFn  - Returns a parameter value
    /// takes 1-3 parameters:
    /// optional application id, optional stream id, parameter id
    /// </summary>
    class  ParamFn: IFunction
    {                
        /// <summary>
        /// Calculates and returns the result as a double
        /// </summary>
        /// <param name="p">parameters</param>
        /// <returns>IConvertible</returns>
        public IConvertible Run(IParameter[] p)
        {   
            // The application and stream default to the current context and are replaced according
            // to the argument count.
            int appId = Formula._currentApplication;
            int strmId = Formula._currentStream;
            int paramId=0;
            double paramvalue=0;

            //which type of function people entered
            if(p.Length==3)
            {
                // With 3 arguments the order is application, stream, parameter id.
                appId = p[0].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);
                strmId = p[1].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);	
                paramId = p[2].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);	
            }
            else if(p.Length==2)
            {
                // With 2 arguments the order is stream, then parameter id, and the application
                // stays current.
                strmId = p[0].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);	
                paramId = p[1].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);	
            }
            else if(p.Length==1)
            {
                // With 1 argument only the parameter id is given.
                paramId = p[0].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);	
            }
            else 
            {
                // Zero arguments or more than three throw.
                throw new Exception("PFn requires 1 - 3 parameters.");		
            }

            // The parameter table is loaded once and cached on Formula.
            if (Formula._tblParameter==null) // haven't been retrieved
            {
                SqlSelectBuilder sql=new SqlSelectBuilder("parameter");
                // In the lookups below, a value of -1 in appcontext or streamcontext stands for an
                // entry that is not tied to one application or stream.
                sql.AddSelectField("appcontext");
                sql.AddSelectField("streamcontext");
                sql.AddSelectField("parameter_id");
                sql.AddSelectField("qtype");
                sql.AddSelectField("value");
                Formula._tblParameter=Formula._dbconnection.CreateActiveTable(sql);
            }

            DataRow[] rows;
            // Four filters run on every call, from most specific to least: application and stream,
            // application only, stream only, then neither. For example, with application 3, stream
            // 5 and parameter 10, if no row has (3, 5) but one has (3, -1), that row supplies the
            // value.
            rows=Formula._tblParameter.Select("appcontext = "+appId.ToString()+ " and  streamcontext ="+ strmId.ToString() +" and Parameter_id = "+paramId.ToString()); 
            DataRow[] rows2=Formula._tblParameter.Select("appcontext = "+appId.ToString()+ " and  streamcontext = -1"+" and Parameter_id = "+paramId.ToString()); 
            DataRow[] rows3=Formula._tblParameter.Select("appcontext = -1"+ " and  streamcontext ="+ strmId.ToString() +" and Parameter_id = "+paramId.ToString());
             DataRow[] rows4=Formula._tblParameter.Select("appcontext = -1"+ " and  streamcontext =-1" +" and Parameter_id = "+paramId.ToString());
            // A level is used only when it has exactly one row; a level with two or more rows is
            // skipped and the next level is tried.
            if(rows.Length==1)
            {
                // Once a level is chosen, a null value throws instead of falling through to a
                // broader level.
                if(rows[0].IsNull("value"))
                {
                    throw new Exception("PFn: null value for parameter "+paramId);
                }
                else if(!rows[0].IsNull("qtype") && int.Parse(rows[0]["qtype"].ToString())>0)
                {
                    // Rows with a qtype above zero are refused. qtype is read with int.Parse, so
                    // text in it that is not an integer raises a FormatException.
                    throw new Exception("PFn: Qtype parameters are not valid in functions "+paramId);
                }
                else if(rows[0]["value"].ToString().IndexOf(",")>-1)
                {
                    // Commas are refused before parsing because the invariant Double.Parse accepts
                    // thousands separators and would read "1,5" as 15.
                    throw new Exception("PFn: number contains commas "+paramId);
                }
                else
                {
                    try
                    {
                        // Parsing with the invariant culture reads "2.5" as 2.5 whatever the
                        // machine's culture is.
                        paramvalue=Double.Parse(rows[0]["value"].ToString(), NumberFormatInfo.InvariantInfo); 
                    }
                    catch 
                    {
                        // Only this branch wraps a parse failure in a PFn message; the fallback
                        // branches let Double.Parse's own exception pass through.
                        throw new Exception("PFn: invalid value for parameter "+paramId); 
                    }

                }								
              
            }
            else if(rows2.Length==1)
            {
               // The application-level entry with streamcontext -1 goes through the same null,
               // qtype and comma checks.
               if(rows2[0].IsNull("value"))
                {
                    throw new Exception("PFn: null value for parameter "+paramId);
                }
                else if(!rows2[0].IsNull("qtype") && int.Parse(rows2[0]["qtype"].ToString())>0)
                {
                    throw new Exception("PFn: Qtype parameters are not valid in functions "+paramId);
                }
                else if(rows2[0]["value"].ToString().IndexOf(",")>-1)
                {
                    throw new Exception("PFn: number contains commas "+paramId);
                }
                else
                    return (IConvertible)Double.Parse(rows2[0]["value"].ToString(), NumberFormatInfo.InvariantInfo) ;
            }
            else if(rows3.Length==1)
            {
                // The stream-level entry with appcontext -1 goes through the same checks.
                if(rows3[0].IsNull("value"))
                {
                    throw new Exception("PFn: null value for parameter "+paramId);
                }
                else if(!rows3[0].IsNull("qtype") && int.Parse(rows3[0]["qtype"].ToString())>0)
                {
                    throw new Exception("PFn: Qtype parameters are not valid in functions "+paramId);
                }
                else if(rows3[0]["value"].ToString().IndexOf(",")>-1)
                {
                    throw new Exception("PFn: number contains commas "+paramId);
                }
                else
                    return (IConvertible)Double.Parse(rows3[0]["value"].ToString(), NumberFormatInfo.InvariantInfo) ;

            }
                        
            else if(rows4.Length==1)
            {
                  // The entry with both contexts -1 is the last fallback.
                  if(rows4[0].IsNull("value"))
                {
                    throw new Exception("PFn: null value for parameter "+paramId);
                }
                else if(!rows4[0].IsNull("qtype") && int.Parse(rows4[0]["qtype"].ToString())>0)
                {
                    throw new Exception("PFn: Qtype parameters are not valid in functions "+paramId);
                }
                else if(rows4[0]["value"].ToString().IndexOf(",")>-1)
                {
                    throw new Exception("PFn: number contains commas "+paramId);
                }
                else
                {
                    // Parsed with the invariant culture, like the other branches.
                    paramvalue=Double.Parse(rows4[0]["value"].ToString(), NumberFormatInfo.InvariantInfo);
                }

            }
          
            else
                throw new Exception("PFn: no parameter "+ paramId); // if it doesn't exist
            
            // Returned boxed as IConvertible.
            return (IConvertible)paramvalue;
        }

        /// <summary>
        /// Returns -1, and Run accepts 1 to 3 arguments.
        /// </summary>
        public int GetNumberOfParams()
        {
            return -1;
        }
    }

    /// <summary>
    /// AIFn  - Returns an AI value
    /// takes 1-2 parameters:
    /// optional application id, AI id
    /// </summary>
    class  AIFn: IFunction
    {                
        /// <summary>
        /// Calculates and returns the result as a double
        /// </summary>
        /// <param name="p">parameters</param>
        /// <returns>IConvertible</returns>
        public IConvertible Run(IParameter[] p)
        {   
            // The application defaults to the current one; the appai lookup has no stream key.
            int appId = Formula._currentApplication;
            int aiId=0;
            double aivalue=0;

            //which type of function people entered
            if(p.Length==2)
            {
                // With 2 arguments the order is application, then AI id.
                appId = p[0].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);
                aiId = p[1].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);	
            }
            else if(p.Length==1)
            {
                // With 1 argument only the AI id is given.
                aiId = p[0].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);	
            }
            else 
            {
                // Other counts throw.
                throw new Exception("AIFn requires 1 - 2 parameters.");		
            }

            // The appai table is loaded once with the enable and value columns.
            if (Formula._tblAppai==null) // haven't been retrieved
            {
                SqlSelectBuilder sql=new SqlSelectBuilder("appai");
                sql.AddSelectField("application_id");
                sql.AddSelectField("id");
                sql.AddSelectField("enable");
                sql.AddSelectField("value");
                Formula._tblAppai=Formula._dbconnection.CreateActiveTable(sql);
            }

            DataRow[] rows;
            // The match is on application and id only.
            rows=Formula._tblAppai.Select("application_id = "+appId.ToString()+ " and  id ="+ aiId.ToString()); 
            if(rows.Length==1)
            {
                // A disabled row is detected by comparing the text with "False"; a null enable
                // gives empty text and is treated as enabled. A valid value is parsed with the
                // current culture.
                if(rows[0].IsNull("value") || rows[0]["enable"].ToString()=="False")
                {
                    throw new Exception("AIFn: null value or disabled AI"+aiId);
                }
                else
                    aivalue=Double.Parse(rows[0]["value"].ToString()); 
            }
            else
                throw new Exception("AIFn: no AI "+ aiId); // if it doesn't exist
            
            // Returned boxed as IConvertible.
            return (IConvertible)aivalue;
        }

        /// <summary>
        /// Returns -1, and Run accepts 1 or 2 arguments.
        /// </summary>
        public int GetNumberOfParams()
        {
            return -1;
        }
    }

       /// <summary>
    /// DIFn  - Returns an DI value
    /// takes 1-2 parameters:
    /// optional application id, DI id
    /// </summary>
    class  DIFn: IFunction
    {                
        /// <summary>
        /// Calculates and returns the result as a double
        /// </summary>
        /// <param name="p">parameters</param>
        /// <returns>IConvertible</returns>
        public IConvertible Run(IParameter[] p)
        {   
            // The application defaults to the current one, as in the AI lookup.
            int appId = Formula._currentApplication;
            int diId=0;
            double divalue=0;

            //which type of function people entered
            if(p.Length==2)
            {
                // With 2 arguments the order is application, then DI id.
                appId = p[0].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);
                diId = p[1].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);	
            }
            else if(p.Length==1)
            {
                // With 1 argument only the DI id is given.
                diId = p[0].GetValue().ToInt32(NumberFormatInfo.InvariantInfo);	
            }
            else 
            {
                // Other counts throw.
                throw new Exception("DIFn requires 1 - 2 parameters.");		
            }

            // The appdi table is loaded once with the same column set as appai.
            if (Formula._tblAppdi==null) // haven't been retrieved
            {
                SqlSelectBuilder sql=new SqlSelectBuilder("appdi");
                sql.AddSelectField("application_id");
                sql.AddSelectField("id");
                sql.AddSelectField("enable");
                sql.AddSelectField("value");
                Formula._tblAppdi=Formula._dbconnection.CreateActiveTable(sql);
            }

            DataRow[] rows;
            // The match is on application and id.
            rows=Formula._tblAppdi.Select("application_id = "+appId.ToString()+ " and  id ="+ diId.ToString()); 
            if(rows.Length==1)
            {
                // A null value, or enable text equal to "False", throws; a null enable passes.
                if(rows[0].IsNull("value") || rows[0]["enable"].ToString()=="False")
                {
                    throw new Exception("DIFn: null value or disabled DI"+diId);
                }
                else
                {
                    // Only the exact text "True" gives 1; any other text, including "1" or "true",
                    // gives 0.
                    if(rows[0]["value"].ToString()=="True")
                        divalue = 1 ;
                    else
                        divalue=0; 
                }
            }
            else
                throw new Exception("DIFn: no DI "+ diId); // if it doesn't exist
            
            // The 0 or 1 is returned as a double boxed in IConvertible.
            return (IConvertible)divalue;
        }

        /// <summary>
        /// Returns -1, and Run accepts 1 or 2 arguments.
        /// </summary>
        public int GetNumberOfParams()
        {
            return -1;
        }
    }
    /// <summary>
    /// NormalizeFn  - Normalizes the value of the result and the next n results
    /// takes 1 or more parameters:
    /// result index1, optional index2, optional index3, ...
    /// Returns the original total
    /// Assigns the new value to the buffered value
    /// </summary>
    class  NormFn: IFunction
    {                
        /// <summary>
        /// Calculates and returns the result as a double
        /// </summary>
        /// <param name="p">parameters</param>
        /// <returns>IConvertible</returns>
        public IConvertible Run(IParameter[] p)
        {  
            // Rows are looked up in Formula._tblResults for the current application and stream;
            // this function does not load that table, so it must already be filled before Run is
            // called.
            int appId = Formula._currentApplication;
            int strmId = Formula._currentStream;

            // The argument count is kept in a shared Formula field and bounds the parsing loop.
            Formula._numparams=p.Length;
            
            bool replace=false;
            double total=0;
            // Both shared lists are cleared at the start, so each call begins empty; after Run,
            // _normvalues holds this call's normalized values.
            Formula._resultlist.Clear();
            Formula._normvalues.Clear();

            //which type of function people entered
            if(Formula._numparams<1) 
            {
                // At least one argument is required. A lone "replace" passes this check but leaves
                // the list empty, and the call returns a total of 0.
                throw new Exception("NormalizeFn requires at least 1 argument.");		
            }
            int i=0;
            for(i=0; i<Formula._numparams; i++)
            {
                // "replace" is matched without regard to case and may appear at any position; it
                // changes which rows are written in the second pass.
                if(p[i].GetValue().ToString().ToLower()=="replace")
                {
                    replace=true;
                }
                else if(p[i].GetValue().ToString().IndexOf("-")>0)
                {
                    // Text with a hyphen after its first character, such as "3-6", is passed to
                    // Formula.expandResults as a range; a leading hyphen, as in "-3", is read as a
                    // number instead. Any failure in expandResults becomes one generic range
                    // error.
                    try
                    {
                        Formula.expandResults(p[i].GetValue().ToString());
                    }
                    
                    catch
                    {
                        throw new Exception("NormalizeFn invalid range argument");		
                    }

                }
                else
                {
                    // Any other argument is converted to an integer result index.
                    Formula._resultlist.Add(p[i].GetValue().ToInt32(NumberFormatInfo.InvariantInfo));	
                }
            }

            // The first pass collects each listed result's buffered value and adds it to the
            // total.
            for(i=0; i<Formula._resultlist.Count; i++)
            {
                DataRow[] rows;
                // One row per index is required. The (double) casts below expect buffered_value to
                // hold a double, so DBNull or another type fails the cast.
                rows=Formula._tblResults.Select("application_id = "+appId.ToString()+ " and  stream_id ="+ strmId.ToString() +" and result_index = "+ Formula._resultlist[i]);
                if(rows.Length==1)
                {
                    if((double)rows[0]["buffered_value"]>=0) 
                    {
                        // Results whose units contain PPM after the first character are divided by
                        // 10000 before summing. For example, 50 ppm adds 0.005 to the total, the
                        // same as 50 ppm expressed in percent.
                        if(!rows[0].IsNull("value_units") && rows[0]["value_units"].ToString().ToUpper().IndexOf("PPM")>0)
                            Formula._normvalues.Add((double)rows[0]["buffered_value"]/10000) ;
                        else
                            Formula._normvalues.Add((double)rows[0]["buffered_value"]) ;
                    }
                    else
                    {
                        // A negative buffered value counts as 0, so it adds nothing to the total
                        // and normalizes to 0.
                        Formula._normvalues.Add(0);
                    }
                }
                else
                    throw new Exception("NormalizeFn: no Result "+ Formula._resultlist[i]); // if it doesn't exist
            
                // The value at position i of _normvalues always belongs to position i of
                // _resultlist, because each iteration adds exactly one entry. For example, 40, 60
                // and 50 ppm give 40 + 60 + 0.005 = 100.005.
                total=total+Formula._normvalues[i];

            }
            // The second pass writes the percentages. With replace, the listed results themselves
            // are overwritten; without it, the results right after the current row are written.
            // For example, current index 10 with the list [3, 4, 5] writes results 11, 12 and 13.
            for(i=0; i<Formula._resultlist.Count; i++)
            {
                int resindex=0;
                if(replace)
                {
                    resindex=Formula._resultlist[i];
                }
                else
                {
                    // result_index on Formula._currentRow is unboxed as an int.
                    resindex=(int)Formula._currentRow["result_index"]+i+1;
                }
                
                DataRow[] rows;
                rows=Formula._tblResults.Select("application_id = "+appId.ToString()+ " and  stream_id ="+ strmId.ToString() +" and result_index = "+ resindex.ToString());
                if(rows.Length==1)
                {
                    
                    double normval;
                    // Each value becomes its share of the total in percent; for example 40 /
                    // 100.005 * 100 ≈ 39.998. A zero total gives NaN or infinity, since this is
                    // double division.
                    normval=Formula._normvalues[i]/total*100;	                
                    // The stored value is replaced by its normalized form, so the list ends up
                    // holding what was written.
                    Formula._normvalues[i]=normval;	               
                    // Only the in-memory DataRow is changed here.
                    rows[0]["buffered_value"]=normval ;
                }
                else
                    throw new Exception("NormalizeFn: no Result "+ resindex.ToString()); // if it doesn't exist
            
                }
            // The total from before normalization is returned, for example 100.005 rather than
            // 100.
            return (IConvertible)total;
        }

        /// <summary>
        /// Returns -1, since any number of indexes, ranges and "replace" flags may be passed.
        /// </summary>
        public int GetNumberOfParams()
        {
            return -1;
        }
    }   
}
