/*
 * Holds objects in a FIFO queue and removes them in arrival order, by zero-based position, or at
 * random. When nothing can be removed, each method returns the int -1 boxed as an object. Removal
 * by position cycles every element through a second queue, so the remaining items keep their
 * order.
 */
using UnityEngine;
using System.Collections;

public class NumberExtractor
{
    private Queue m_q = new Queue();
    private Queue m_tempQ = new Queue();

    public NumberExtractor() { }

    public void push( object _Something)
    {
        m_q.Enqueue(_Something);
    }
    // pop_Sequence
    public object pop_Sequence()
    {
        object obj = -1;

        if (m_q.Count == 0) // queue가 비어 있을 때
            return obj;

        obj = m_q.Dequeue();    // Dequeue "슬롯에서 추출하고 queue에서 값을 제거한다.
        return obj;
    }
    
    public object pop_Index( int _index )
    {
        object obj = -1;

        if (m_q.Count == 0) // queue가 비어 있을 때
            return obj;

        // An index equal to Count passes this check but matches no position, so -1 is returned
        // with the queue intact; for example, Count 3 with index 3. A negative index behaves the
        // same way.
        if( m_q.Count < _index )
            return obj;
 
        m_tempQ.Clear();
        int iCount = m_q.Count;
        for(int i = 0 ; i < iCount ; ++i)
        {
            if ( i == _index )
            {
                obj = m_q.Dequeue();
            }
            else
            {
                m_tempQ.Enqueue( m_q.Dequeue() );
            }
        }

        iCount = m_tempQ.Count ;
        for(int i = 0 ; i < iCount ; ++i)
        {
            m_q.Enqueue( m_tempQ.Dequeue() );
        }


        return obj;
    }

    // pop_Random
    public object pop_Random() // Output
    {
        object obj = -1;

        if (m_q.Count == 0) // queue가 비어 있을 때
            return obj;

        m_tempQ.Clear();
        System.Random Rand = new System.Random();

        int Count = m_q.Count;
        // Next excludes its upper bound, so the index is always a valid position for pop_Index.
        int RandomIndex = Rand.Next(0, Count);
        obj = pop_Index( RandomIndex );

        return obj;
    }
}
