/*
 * Hands out ISmoothInterface implementations. The default accessor and the native one each return
 * a new native instance, and the managed accessor returns a managed one.
 */
using System;

using Common;

namespace Siemens.MelveTra.GC.GcModel {
    public class ISmoothIFaceFactory {
        public static ISmoothInterface GetISmoothIFace() {
            return new NativeSmoothingImpl();
        }

        public static ISmoothInterface GetManagedSmoothIFace() {
            return new ManagedSmoothingImpl();
        }

        public static ISmoothInterface GetNativeSmoothIFace() {
            return new NativeSmoothingImpl();
        }
    }
}
