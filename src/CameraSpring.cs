/*
 * A one-dimensional damped spring that pulls a position toward a target each time it is stepped.
 * The two-argument constructor takes an explicit damping factor, and the one-argument constructor
 * derives it. The accessors let callers read or overwrite position, velocity and both constants
 * between steps.
 */
using UnityEngine;

public class CameraSpring {

	public CameraSpring(float springK, float dampingK)
	{
		m_position = 0;
		m_springK = springK;
		m_dampingK = dampingK;
		m_velocity = 0;
	}
	
	public CameraSpring(float springK)
	{
		m_position = 0f;
		m_springK = springK;
		// 2·sqrt(k) is critical damping for unit mass: springK 4 gives dampingK 4.
		m_dampingK = 2f * Mathf.Sqrt(springK);
		m_velocity = 0f;
	}

    private float m_position;

	private float m_springK;

	private float m_dampingK;

	private float m_velocity;

	public void updateSpring(float target, float time)
	{
		// Velocity is updated before position, so the new velocity moves the position. Example:
		// position 0, target 1, k 4, c 4, velocity 0, time 0.1 gives acceleration 4, velocity 0.4
		// and position 0.04.
		float x = m_position - target;

		float acceleration = x * -m_springK - m_velocity * m_dampingK;

		m_velocity += acceleration * time;
		// A NaN or positive-infinite velocity is zeroed so it does not carry into the position.
		if (float.IsNaN(m_velocity) || m_velocity == float.PositiveInfinity)
		{
			m_velocity = 0f;
		}

		m_position += m_velocity * time;
	}

	public float getDampingK()
	{
		return m_dampingK;
	}

	public void setDampingK(float dampingK)
	{
		m_dampingK = dampingK;
	}

	public float getPosition()
	{
		return m_position;
	}

	public void setPosition(float position)
	{
		m_position = position;
	}

	public float getSpringK()
	{
		return m_springK;
	}

	public void setSpringK(float springK)
	{
		m_springK = springK;
	}

	public float getVelocity()
	{
		return m_velocity;
	}

	public void setVelocity(float velocity)
	{
		m_velocity = velocity;
	}
}
