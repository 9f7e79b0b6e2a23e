/*
 * Packs a printf-style log call into the form a native logging function takes. DoLog checks its
 * inputs, turns facility and format into zero-terminated byte arrays in the default encoding, and
 * asks BuildParameterBlock to walk the format with a small state machine. Each conversion it meets
 * pulls the next argument through GetNextArg, checks the argument's runtime type and appends its
 * raw bytes with a BinaryWriter, so the block holds the arguments back to back in format order.
 * The shared argument index is passed by ref to every writer, and the encoded pieces plus the
 * block length then go to LogEncoded.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;

namespace Siemens.Logger.LogCF
{
   /// <summary>
   /// Values are passed to native code as their int values, since the enum is based on int and both
   /// imports take it by value.
   /// </summary>
   public enum Severity : int
   {
      Success = 0,
      Information = 1,
      Warning = 2,
      Error = 3,
   };


   public class LogInterface
   {
      /// <summary>
      /// String-based import taking a format without arguments; DoLog does not use it.
      /// </summary>
      [DllImport("log.dll")]
      public static extern void Log (
        string facility,
        Severity severity,
        int msgNumber,
        string format
      );

      /// <summary>
      /// Takes byte buffers that the caller has already encoded and zero-terminated, plus the
      /// packed argument block and its length in bytes.
      /// </summary>
      [DllImport("log.dll")]
      public static extern void LogEncoded (
        byte[] Facility,
        Severity Severity,   // Information, Success, Warning and Error
        int MessageId,       // user defined message id
        byte[] Format,
        byte[] ArgumentBlock,
        int BlockLen
        );

      /// <summary>
      /// Both strings are checked first, so a null throws ArgumentNullException before anything is
      /// encoded or sent. The facility is cut to 16 bytes and the format to 255, each followed by a
      /// zero byte, while the argument block is parsed from the full format string. A
      /// FormatException from parsing propagates, and LogEncoded is then not called.
      /// </summary>
      public static void DoLog(Severity severity, int messageId, string facility, string format, params object[] args)
      {
         if (facility == null) throw new ArgumentNullException("facility");
         if (format == null) throw new ArgumentNullException("format");

         byte[] fac = GetZeroTerminatedAsciiByteArray(facility, 16);
         byte[] msg = GetZeroTerminatedAsciiByteArray(format, 255);

         byte[] block = BuildParameterBlock(format, args);

         // The length is passed separately because the block can contain zero bytes and is empty
         // when the format has no conversions.
         LogEncoded(
           fac,
           severity,
           messageId,
           msg,
           block,
           block.Length
           );
      }
      
      /// <summary>
      /// Encodes the string with OurEncoding, keeps at most maxLen bytes and appends one zero byte,
      /// so the result is never longer than maxLen + 1. For "Net" with maxLen 16 the array has 4
      /// bytes: N, e, t, 0. For a 20-byte input it has 17 bytes, and the last four input bytes are
      /// dropped. The cut counts encoded bytes, not chars.
      /// </summary>
      static byte[] GetZeroTerminatedAsciiByteArray(string facility, int maxLen)
      {
         byte[] asciiFacility = OurEncoding.GetBytes(facility);
         int len = Math.Min(maxLen, asciiFacility.Length);
         byte[] zfac = new byte[len + 1];
         Array.Copy(asciiFacility, zfac, len);
         zfac[zfac.Length - 1] = (byte)0;
         return zfac;
      }

      /// <summary>
      /// Operand width set by a length prefix; WriteInteger writes 4 bytes for Default and Long, 2
      /// for Half and 8 for I64.
      /// </summary>
      enum ESize
      {
         Default, // int or unsigned int
         Long,    // same as default
         Half,    // unsigned short or short
         I64      // long or unsigned long
      };

      /// <summary>
      /// Parser position within one conversion spec; later states are reached from earlier ones by
      /// goto case, so a character one stage does not take is retried by the next.
      /// </summary>
      enum EFormatState
      {
         Character,     // waiting for %
         Flag,          // waiting for possible flag characters
         Width,         // waiting for width specifier
         Precision,     // waiting for precision specifier
         Prefix,        // waiting for h, l, L or I (before i, d, x etc..)
         I64_6,         // waiting for 6 in I64
         I64_4,         // waiting for 4 in I64
         Type,          // waiting for ascii type (d,x)
      };

      /// <summary>
      /// Text outside a spec is skipped and adds no bytes. Inside a spec, flags, width, precision
      /// and prefix only steer state and size, and the type letter writes one argument. Leftover
      /// arguments are ignored, and a format that ends inside a spec returns what was written so
      /// far. Trace for "%5.2f %s" with 3.14 and "x": '%' enters Flag, '5' passes to Width, '.'
      /// moves to Precision, '2' is skipped, and 'f' falls through to Type and writes an 8-byte
      /// double. "%s" then writes 'x' and a zero byte, 10 bytes in all.
      /// </summary>
      public static byte[] BuildParameterBlock(string format, object[] args)
      {
         EFormatState state = EFormatState.Character;
         ESize size = ESize.Default;
         int nextArgIndex = 0;
         byte[] result;

         using (MemoryStream ms = new MemoryStream())
         using (BinaryWriter writer = new BinaryWriter(ms))
         {
            // A continue inside any inner switch moves straight to the next character, while break
            // only leaves the switch; in both cases the state stays as it was unless it was set
            // just before.
            foreach (char c in format)
            {
               switch (state)
               {
                  case EFormatState.Character:
                     if ('%' == c)
                     {
                        state = EFormatState.Flag;
                        // Reset at every '%' so a prefix from an earlier spec cannot change the
                        // width of this one.
                        size = ESize.Default;
                     }
                     break;

                  case EFormatState.Flag:
                     switch (c)
                     {
                        // Flag characters are accepted and skipped; they add nothing to the block.
                        case ' ': continue;
                        case '-': continue;
                        case '+': continue;         // prints '+' for positive numbers
                        case '0': continue;
                        case '#': continue;
                        // '*' takes the field width from the argument list at the size in effect,
                        // normally Default, ahead of the spec's own argument.
                        case '*':
                           WriteInteger(size, args, ref nextArgIndex, writer);
                           state = EFormatState.Width;
                           continue;
                        // "%%" is a literal percent sign and consumes no argument.
                        case '%':
                           state = EFormatState.Character;
                           continue;
                     }
                     goto case EFormatState.Width; // ok, no flag

                  case EFormatState.Width:
                     switch (c)
                     {
                        case '0':  continue;
                        case '1':  continue;
                        case '2':  continue;
                        case '3':  continue;
                        case '4':  continue;
                        case '5':  continue;
                        case '6':  continue;
                        case '7':  continue;
                        case '8':  continue;
                        case '9':  continue;
                        // '.' starts the precision, and the digits after it are skipped in the
                        // Precision state.
                        case '.':  state = EFormatState.Precision;
                                   continue;
                     }
                     goto case EFormatState.Precision;

                  case EFormatState.Precision:
                     switch (c)
                     {
                        case '0': continue;
                        case '1': continue;
                        case '2': continue;
                        case '3': continue;
                        case '4': continue;
                        case '5': continue;
                        case '6': continue;
                        case '7': continue;
                        case '8': continue;
                        case '9': continue;
                     }
                     goto case EFormatState.Prefix;

                  case EFormatState.Prefix:
                     switch (c)
                     {
                        case 'h':  size = ESize.Half; continue;
                        case 'L':   //fallthru
                        case 'l':  size = ESize.Long; continue;
                        case 'I':  state = EFormatState.I64_6; continue;
                     }
                     goto case EFormatState.Type;

                  case EFormatState.I64_6:
                     switch (c)
                     {
                        case '6':
                           state = EFormatState.I64_4;
                           continue;
                     }
                     state = EFormatState.Character;
                     throw new FormatException("illegal format, %I64 not completed");

                  case EFormatState.I64_4:
                     switch (c)
                     {
                        case '4':
                           size = ESize.I64;
                           state = EFormatState.Type;
                           continue;
                     }
                     state = EFormatState.Character;
                     throw new FormatException("illegal format, %I64 not completed");

                  // The type letter decides what is written. Integer letters use the size gathered
                  // so far, floating letters always take a double, c takes one encoded char, and s
                  // takes an encoded string plus a zero byte. Any other letter, including %C and
                  // %S, throws.
                  case EFormatState.Type:
                     switch (c)
                     {
                        case 'd':
                        case 'i':
                        case 'x':
                        case 'X':
                        case 'u':
                        case 'o':
                        case 'p':
                           WriteInteger(size, args, ref nextArgIndex, writer);
                           break;

                        case 'e':
                        case 'E':
                        case 'f':
                        case 'g':
                        case 'G':
                           WriteDouble(args, ref nextArgIndex, writer);
                           break;

                        case 'c':
                           WriteChar(args, ref nextArgIndex, writer);
                           break;

                        case 's':
                           WriteString(args, ref nextArgIndex, writer);
                           break;

                        case 'C':
                           throw new FormatException("illegal format, %C not supported, use %c");
                        case 'S':
                           throw new FormatException("illegal format, %S not supported, use %s");
                        default:
                           throw new FormatException("illegal format, unknown type " + c);
                     }
                     // The spec is finished, so scanning goes back to literal text.
                     state = EFormatState.Character;
                     continue;

                  default:
                     // Guards against a state value outside the ones handled above.
                     throw new ArgumentOutOfRangeException("State");

               } // switch state
            } // for each char in format

            // ToArray returns an empty array when the format has no conversions.
            result = ms.ToArray();
         } // using

         return result;
      } // BuildParameterBlock

      /// <summary>
      /// Encoding.Default depends on the platform and system settings, so one char may take more
      /// than one byte, and characters the encoding cannot represent may be replaced.
      /// </summary>
      static Encoding OurEncoding { get { return Encoding.Default; } }

      /// <summary>
      /// Writes the encoded string followed by one zero byte, so the native side gets a C string. A
      /// null argument is written as just the zero byte, the same as an empty string. Any non-null
      /// argument must be exactly System.String.
      /// </summary>
      static void WriteString(object[] args, ref int nextArgIndex, BinaryWriter writer)
      {
         object arg = GetNextArg(args, ref nextArgIndex);
         if (arg != null)
         {
            ExpectType(arg, typeof(string));
            byte[] asciiBytes = OurEncoding.GetBytes((string)arg);
            writer.Write(asciiBytes);
         }
         writer.Write((byte)0);
      }

      /// <summary>
      /// Needs a boxed char, so an int or string for %c is rejected. The char is encoded with
      /// OurEncoding and no terminator, so its byte count depends on the encoding.
      /// </summary>
      static void WriteChar(object[] args, ref int nextArgIndex, BinaryWriter writer)
      {
         object arg = GetNextArg(args, ref nextArgIndex);
         ExpectType(arg, typeof(char));
         char c = (char)arg;
         Append8BitChar(writer, c);
      }

      static void Append8BitChar(BinaryWriter writer, char c)
      {
         writer.Write(OurEncoding.GetBytes(new char[] { c }));
      }

      /// <summary>
      /// Only a boxed double passes, so a float or int for %f is rejected; BinaryWriter stores it
      /// as 8 IEEE 754 bytes, little-endian.
      /// </summary>
      static void WriteDouble(object[] args, ref int nextArgIndex, BinaryWriter writer)
      {
         object arg = GetNextArg(args, ref nextArgIndex);
         ExpectType(arg, typeof(double));
         writer.Write((double)arg);
      }

      /// <summary>
      /// Each size accepts exactly one signed and one unsigned type, tested on the boxed value, so
      /// no widening happens. An int passed for %I64d or %hd throws, and so does a long for %d.
      /// Long has no case of its own and is handled by the default branch as 4 bytes.
      /// </summary>
      static void WriteInteger(ESize size, object[] args, ref int nextArgIndex, BinaryWriter writer)
      {
         object arg;
         switch (size)
         {
            case ESize.I64:
               {
                  arg = GetNextArg(args, ref nextArgIndex);
                  if (arg is Int64)
                  {
                     writer.Write((Int64)arg);
                  }
                  else if (arg is UInt64)
                  {
                     writer.Write((UInt64)arg);
                  }
                  else
                  {
                     // nextArgIndex - 1 because GetNextArg has already moved past the argument
                     // that failed, so the first argument is reported as index 0.
                     ThrowBadType(nextArgIndex - 1, arg, typeof(Int64), typeof(UInt64));
                  }
               }
               break;

            case ESize.Half:
               {
                  arg = GetNextArg(args, ref nextArgIndex);
                  if (arg is Int16)
                  {
                     writer.Write((Int16)arg);
                  }
                  else if (arg is UInt16)
                  {
                     writer.Write((UInt16)arg);
                  }
                  else
                  {
                     ThrowBadType(nextArgIndex - 1, arg, typeof(Int16), typeof(UInt16));
                  }
               }
               break;

            default:
            case ESize.Default:
               arg = GetNextArg(args, ref nextArgIndex);
               if (arg is Int32)
               {
                  writer.Write((Int32)arg);
               }
               else if (arg is UInt32)
               {
                  writer.Write((UInt32)arg);
               }
               else
               {
                  ThrowBadType(nextArgIndex - 1, arg, typeof(Int32), typeof(UInt32));
               }
               break;
         }
      }

      /// <summary>
      /// Never returns; the message names both accepted types and the type found, and argIndex is
      /// zero-based.
      /// </summary>
      static void ThrowBadType(int argIndex, object arg, Type type1, Type type2)
      {
         throw new FormatException("Bad argument at index" + argIndex + ", expected " + type1 + " or " + type2 + ", found " + arg.GetType());
      }

      /// <summary>
      /// Compares the exact runtime type, so a derived or convertible value is rejected; arg must
      /// not be null, because GetType is called on it.
      /// </summary>
      static void ExpectType(object arg, Type type)
      {
         if (arg.GetType() != type)
         {
            throw new FormatException("Bad arguments: Expected " + type + ", found " + arg.GetType());
         }
      }

      /// <summary>
      /// Same exact-type check against two alternatives; it passes if the runtime type equals
      /// either one.
      /// </summary>
      static void ExpectType(object arg, Type type1, Type type2)
      {
         if ((arg.GetType() != type1) &&
             (arg.GetType() != type2) )
         {
            throw new FormatException("Bad arguments: Expected " + type1 + " or " + type2 + ", found " + arg.GetType());
         }
      }

      /// <summary>
      /// Returns args[nextArgIndex] and moves the shared index forward by one, so each conversion
      /// and each '*' width uses the next argument in order. A null args array, or running past its
      /// end, throws FormatException, and a null element is returned as it is.
      /// </summary>
      static object GetNextArg(object[] args, ref int nextArgIndex)
      {
         if (args == null) throw new FormatException("arguments missing");
         if (nextArgIndex >= args.Length) throw new FormatException("not enough arguments for this format string");
         return args[nextArgIndex++];
      }


   }
}
