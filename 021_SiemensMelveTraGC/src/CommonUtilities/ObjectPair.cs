/*
 * Holds the two objects that AnalyzerRegistry stores under one shared key.
 */
using System;

namespace Siemens.MelveTra.GC.CommonUtilities
{
   public class ObjectPair
   {
      public IAnalyzerRegisterObject Left { get; set; }
      public IAnalyzerRegisterObject Right { get; set; }
   }
}
