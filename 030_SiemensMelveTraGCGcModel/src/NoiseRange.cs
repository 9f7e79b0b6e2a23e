/*
 * Keeps a sorted list of disjoint integer spans, each carrying noise values, and folds new
 * intervals into it. CNoiseRange.Add locates both ends of an interval with Find, which relies on
 * BinaryFind. It then inserts a new span, widens one span with Extend, or collapses several spans
 * through Merge. Spans that would touch end to end are joined. Dump and Verify trace the list so a
 * maintainer can check that spans stay ordered with gaps between them.
 */
using System;
using System.Collections.Generic;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// An inclusive interval Left..Right of integer positions with two noise levels; the public
    /// constructor starts both levels at 0.0.
    /// </summary>
    class CNoiseSpan
	{
		private Int32 m_nLeft	= 0;
		private Int32 m_nRight	= 0;
		private Double m_dNoise	= 0.0;
		private Double m_dLoNoise	= 0.0;

		public Int32 Left	{ get { return m_nLeft; }
							  set { m_nLeft = value; } }
		public Int32 Right	{ get { return m_nRight; }
							  set { m_nRight = value; } }
		public Double Noise	{ get { return m_dNoise; }
							  set { m_dNoise = value; } }
		public Double LoNoise	{ get { return m_dLoNoise; }
							  set { m_dLoNoise = value; } }

        private CNoiseSpan()
		{
			m_nLeft	= -1;
			m_nRight = -1;
			m_dNoise = 0.0;
			m_dLoNoise = 0.0;
		}
		public CNoiseSpan(Int32 nLeft, Int32 nRight)
		{
			m_nLeft = nLeft;
			m_nRight = nRight;
			m_dNoise = 0.0;
			m_dLoNoise = 0.0;
		}
		private CNoiseSpan(CNoiseSpan rhs)
		{
			m_nLeft = rhs.m_nLeft;
			m_nRight = rhs.m_nRight;
			m_dNoise = rhs.m_dNoise;
            m_dLoNoise = rhs.m_dLoNoise;
		}

		/// <summary>
		/// Widens the span to also cover nLeft..nRight; it never shrinks the span and leaves the
		/// noise values alone.
		/// </summary>
		internal void Extend(Int32 nLeft, Int32 nRight)
		{
			if (nLeft < m_nLeft)
				m_nLeft = nLeft;
			else
				nLeft = m_nLeft;

			if (nRight > m_nRight)
				m_nRight = nRight;
			else
				nRight = m_nRight;
		}
		internal void Extend(CNoiseSpan rhs)
		{
			if (rhs.m_nLeft < m_nLeft)
				m_nLeft = rhs.m_nLeft;
			if ( rhs.m_nRight > m_nRight)
				m_nRight = rhs.m_nRight;
		}

        public override string ToString()
        {
            return String.Format ( "Left={0} Right={1} Noise={2} LoNoise={3}", Left, Right, Noise, LoNoise );
        }
    };

	/// <summary>
	/// Spans are kept sorted by Left, non-overlapping and with at least one uncovered value between
	/// neighbours, which BinaryFind and Verify rely on.
	/// </summary>
	class CNoiseRange
	{
		private List<CNoiseSpan> m_vSpan = new List<CNoiseSpan> ();

        public CNoiseRange()
		{	
		}

		/// <summary>
		/// Returns the span that was created, widened or produced by merging, or null when both
		/// ends already lie in one existing span. For spans [0..5],[10..15],[20..25], Add(7,22)
		/// proceeds as follows: the left end misses with nLeftIdx 1, the right end hits span 2, and
		/// Merge(1,2) yields [7..25] at index 1.
		/// </summary>
		internal CNoiseSpan Add ( Int32 nLeft, Int32 nRight )
		{
			int nLeftIdx, nRightIdx;
			Int32 nMatchLeftIdx = Find ( nLeft, out nLeftIdx );
			Int32 nMatchRightIdx = Find ( nRight, out nRightIdx );

			// Both ends inside the same span means the list will not change.
			Boolean bIsMatch = nMatchLeftIdx >= 0 && nMatchLeftIdx == nMatchRightIdx;

			// An end just outside a neighbour counts as hitting it, so Add(6,8) next to [0..5]
			// widens that span to [0..8] instead of leaving two touching spans.
			if (nMatchLeftIdx < 0 && nLeftIdx > 0)
				if ( m_vSpan[nLeftIdx-1].Right+1 == nLeft)
				{
					nMatchLeftIdx = nLeftIdx-1;
					nLeftIdx = -1;
				}
			if (nMatchRightIdx < 0 && nRightIdx >= 0 && nRightIdx < m_vSpan.Count )
				if (m_vSpan[nRightIdx].Left-1 == nRight)
				{
					nMatchRightIdx = nRightIdx;
					nRightIdx = -1;
				}

			// Equal insertion points with no match mean the interval falls wholly in a gap and
			// becomes a new span at that index.
			Int32 nChangedSpanIdx = -1;
			if (nLeftIdx >= 0 && nLeftIdx == nRightIdx)
			{
				nChangedSpanIdx = nLeftIdx;
				nLeftIdx = nRightIdx = -1;
			}
			
			if (nMatchLeftIdx < 0)
				nMatchLeftIdx = nLeftIdx;

			// Without a hit on the right, the last span lying before nRight is the rightmost one
			// to absorb.
			if (nMatchRightIdx < 0)
				nMatchRightIdx = nRightIdx-1;

			if (nMatchLeftIdx < 0 && nMatchRightIdx < 0)
			{
				CNoiseSpan rs = new CNoiseSpan(nLeft, nRight);
				m_vSpan.Insert(nChangedSpanIdx, rs);
			}
			else if (nMatchLeftIdx == nMatchRightIdx)
			{
				m_vSpan[nMatchLeftIdx].Extend(nLeft, nRight);	
				if ( ! bIsMatch )
					nChangedSpanIdx = nMatchLeftIdx;
			}
			else //	Merge Spans
			{
				nChangedSpanIdx = Merge(nMatchLeftIdx, nMatchRightIdx, nLeft, nRight);
			}

			if (nChangedSpanIdx >= 0)
				return m_vSpan[nChangedSpanIdx];

			return null;
		}

        /// <summary>
        /// Returns the index of the span holding nStart and sets nNearestIdx to -1. Otherwise it
        /// returns -1 and sets nNearestIdx to the index where a span starting at nStart would be
        /// inserted, which may equal Count.
        /// </summary>
        internal Int32 Find ( Int32 nStart, out Int32 nNearestIdx )
        {
			Int32 nCount = m_vSpan.Count;

			Int32 nEq = BinaryFind ( 0, nCount, nStart );
			if ( nEq >= nCount || nStart < m_vSpan[nEq].Left || nStart > m_vSpan[nEq].Right )
			{
				nNearestIdx = nEq;
				return -1;
			}
			
			nNearestIdx = -1;
			return nEq;
		}

        internal CNoiseSpan Find(Int32 nStart)
        {
            Int32 nIdx;
            Int32 nSpanIdx = Find(nStart, out nIdx);

            return nSpanIdx >= 0 ? m_vSpan[nSpanIdx] : null;
        }

        private Double GetNoise ( Int32 nIdx )
        {
			return m_vSpan[nIdx].Noise;
		}

		private void GetRange ( Int32 nIdx, out Int32 nLeft, out Int32 nRight )
		{
			nLeft = m_vSpan[nIdx].Left;
			nRight = m_vSpan[nIdx].Right;
		}

		private void Dump ( Int32 nIdx = -1 )
		{
			CS3Trace trace = this.CS3Trace();

			for ( int n=0; n < m_vSpan.Count; n++ )
				 trace.Info ( msg => string.Format ( "[{0,3}] {1,4} -> {2,4}: {3} {4}\n", n, m_vSpan[n].Left, m_vSpan[n].Right, m_vSpan[n].Noise, (nIdx==n ? "<***" : "") ) );		
		}
        /// <summary>
        /// Flags an index whose span overlaps or touches its predecessor, or, for the last checked
        /// index, its successor. It then dumps the list, marking that index; a negative nIdx checks
        /// all spans.
        /// </summary>
        private void Verify(Int32 nIdx = -1)
        {
            Int32 nStart    = nIdx < 0 ? 0 : nIdx;
            Int32 nEnd      = nIdx < 0 ? m_vSpan.Count - 1 : nIdx;
            Int32 nErrIdx   = -1;

            for (Int32 n = nStart; n <= nEnd; ++n)
            {
                if ( n > 0 && m_vSpan[n].Left-1 <= m_vSpan[n-1].Right )
                    nErrIdx = n;
                
                if ( n == nEnd && (n+1) < m_vSpan.Count && m_vSpan[n].Right+1 >= m_vSpan[n+1].Left )
                    nErrIdx = n;
            }

            if ( nErrIdx >= 0 )
                Dump ( nErrIdx );
        }
        private Int32 GetSize()
		{
			return m_vSpan.Count;
		}

		public Int32 Count { get { return m_vSpan.Count; } }

		/// <summary>
		/// Recursive search over [nBegin, nEnd) that returns the span containing nValue, or else
		/// the first span whose Left is above nValue.
		/// </summary>
		protected Int32 BinaryFind (Int32 nBegin, Int32 nEnd, Int32 nValue )
		{
			if (nBegin >= nEnd) 
				return nBegin;

			Int32 nMid = ((nEnd - nBegin) / 2) + nBegin;
			if ( nValue < m_vSpan[nMid].Left )
				return BinaryFind(nBegin, nMid, nValue) ;
			if (m_vSpan[nMid].Right >= nValue )
				return nMid;

			return BinaryFind(nMid+1, nEnd, nValue);
		}

		/// <summary>
		/// Folds spans nLeftIdx+1..nRightIdx into span nLeftIdx, removes them, and widens the
		/// result to nLeft..nRight. The kept span's Noise and LoNoise stay, while those of the
		/// removed spans are dropped.
		/// </summary>
		protected Int32 Merge ( Int32 nLeftIdx, Int32 nRightIdx, Int32 nLeft, Int32 nRight )
		{
            Int32 nRmIdx;
            for ( nRmIdx = nRightIdx; nRmIdx > nLeftIdx; --nRmIdx )
                m_vSpan[nLeftIdx].Extend(m_vSpan[nRmIdx]);

			Int32 nRangeSize = (nRightIdx - nLeftIdx);

            m_vSpan.RemoveRange(nLeftIdx + 1, nRangeSize);

			m_vSpan[nLeftIdx].Extend(nLeft, nRight);

			return nLeftIdx;
		}	
    };
}
