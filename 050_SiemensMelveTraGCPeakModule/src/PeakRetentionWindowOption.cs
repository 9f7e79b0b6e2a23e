/*
 * Defines two options, relative or absolute, for a peak retention window.
 */
using System;
using System.Windows;

namespace Siemens.MelveTra.GC.PeakModule
{
    public enum PeakRetentionWindowOption
    {
        Relative,
        Absolute
    }
}
