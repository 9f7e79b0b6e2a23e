namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// extension methods for ITreeNodeVM
    /// </summary>
    public static class ITreeNodeVmExtensions
    {
        /// <summary>
        /// Determines the path to the specified node (from the root).
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>Path (concatinating <see cref="ITreeNodeVm.NodeId"/> with '/') or an empty string if node is null</returns>
        public static string GetCompletePath(this ITreeNodeVm node)
        {
            ITreeNodeVm current = node;
            var pathSteps = new List<string>();

            // Walks up to the root, collecting ids leaf first; a null node yields an empty list
            // and an empty string.
            while (null != current)
            {
                pathSteps.Add(current.NodeId);
                current = current.Parent;
            }

            var result = new StringBuilder();
            // Reversed so the root comes first, e.g. root "A", child "B", leaf "C" give "A/B/C"
            // with no trailing slash.
            for (int i = pathSteps.Count - 1; i >= 0; i--)
            {
                result.Append(pathSteps[i]);
                if (0 != i)
                {
                    result.Append("/");
                }
            }

            return result.ToString();
        }
    }
}
