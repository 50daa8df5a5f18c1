/*
 * Counts from one value to another over a duration, one tick per call, and reports each
 * whole-number change through the callback.
 */
using UnityEngine;

public class StepOption
{
	private float m_Duration;

	private long m_From;

	private long m_To;

	private float m_Step;

	private long m_CurrentInt;

	private float m_CurrentFloat;

	private SetLabelFn m_fn;

	private UISprite[] m_nums;

	public StepOption(float durartion, long from, long to, SetLabelFn fn, UISprite[] nums)
	{
		m_From = from;
		m_To = to;
		m_Duration = durartion;
		// The increment per tick. For example, 0 to 100 over 1 s with a 0.02 s fixed step gives 2
		// per call, finishing after 50 calls.
		m_Step = (float)(m_To - m_From) / m_Duration * Time.fixedDeltaTime;
		m_CurrentInt = m_From;
		m_CurrentFloat = m_CurrentInt;
		m_fn = fn;
		m_nums = nums;
	}

	public bool HandleStepOption()
	{
		bool result = false;
		m_CurrentFloat += m_Step;
		if ((long)m_CurrentFloat > m_CurrentInt)
		{
			m_CurrentInt = (long)m_CurrentFloat;
			if (m_CurrentInt >= m_To)
			{
				m_CurrentInt = m_To;
				result = true;
			}
			m_fn(m_CurrentInt.ToString(), m_nums);
		}
		return result;
	}
}
