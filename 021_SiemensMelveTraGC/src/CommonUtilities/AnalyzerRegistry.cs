/*
 * Keeps one process-wide table that pairs two objects under a random int key. Register draws keys
 * until it finds an unused one, stores the pair and writes the key into both objects. Remove,
 * given either object, drops the pair, clears both keys and notifies both objects.
 */
using System;
using System.Collections.Generic;

namespace Siemens.MelveTra.GC.CommonUtilities
{
   /// <summary>
   /// Registrieren von Left und Right-Objekte einer Application, um Verknüpfungen zwischen Objekten
   /// zurück zu erschaffen, wie sie im Service funktionieren.
   /// </summary>
   public class AnalyzerRegistry
   {
      private static AnalyzerRegistry _instance = new AnalyzerRegistry();

      private Dictionary<int, ObjectPair> _dictionary = new Dictionary<int, ObjectPair>();
      private Random _rnd = new Random();

      public static AnalyzerRegistry Instance
      {
         get
         {
            return _instance;
         }
      }

      public int Register(IAnalyzerRegisterObject left, IAnalyzerRegisterObject right)
      {
         // Random.Next gives a non-negative int; the loop redraws on a clash so each live pair has
         // its own key.
         int uid = _rnd.Next();

         // Überprüfen auf Konflikte
         while (_dictionary.ContainsKey(uid))
         {
            uid = _rnd.Next();
         }

         ObjectPair pair = new ObjectPair() { Left = left, Right = right };
         _dictionary.Add(uid, pair);

         left.AnalyzerKey = uid;
         right.AnalyzerKey = uid;

         return uid;
      }

      /// <summary>
      /// Throws KeyNotFoundException for a key that was never registered or has already been
      /// removed.
      /// </summary>
      public object RetrieveLeft(int key)
      {
         return _dictionary[key].Left;
      }

      public object RetrieveRight(int key)
      {
         return _dictionary[key].Right;
      }

      public void Remove(IAnalyzerRegisterObject registeredObject)
      {
         if (registeredObject != null)
         {
            if (registeredObject.AnalyzerKey != null)
            {
               int key = (int)registeredObject.AnalyzerKey;
               // Throws when the object still carries a key that the table no longer holds.
               var pair = _dictionary[key];
               _dictionary.Remove(key);

               if (pair != null)
               {
                  pair.Left.AnalyzerKey = null;
                  pair.Right.AnalyzerKey = null;

                  pair.Left.RemovedFromAnalyzerRegistry();
                  pair.Right.RemovedFromAnalyzerRegistry();
               }
            }
         }
      }
   }
}
