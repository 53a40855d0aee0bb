/*
 * A damped spring that eases a float toward a target, one step per update call. Each step adds
 * spring times the remaining distance, plus an optional force, to the speed. It then scales the
 * speed by one minus damper and moves current by it. csdf_f32 stores a force that its update
 * applies once and then clears.
 */
using UnityEngine;

namespace Telrorex
{
    public class csd_f32
    {
        public csd_f32() { }

        public csd_f32(float f, float f_spring, float f_damper)
        {
            initialize(f, f_spring, f_damper);
        }

        public float current { get { return m_current; } }

        // ばね処理用初期化.
        public csd_f32 initialize(float f, float f_spring, float f_damper)
        {
            m_current = m_target = f;
            m_speed = 0.0f;
            m_spring = f_spring;
            m_damper = f_damper;
            return this;
        }

        // ばね処理更新.
        public csd_f32 update(float f_force = 0.0f)
        {
            float accel = (m_target - m_current) * m_spring + f_force;
            float speed = m_speed + accel;
            speed -= speed * m_damper;
            m_speed = (Mathf.Abs(speed) > float.NegativeInfinity) ? speed : 0.0f;
            float next = m_current + m_speed;
            // Example: target 10, current 0, spring 0.1, damper 0.5, speed 0 gives accel 1 and
            // speed 0.5, so current becomes 0.5; within float.Epsilon of the target it snaps to
            // the target.
            m_current = (Mathf.Abs(m_target-next) > float.Epsilon) ? next : m_target;
            return this;
        }

        // ばね処理を停止する（現状を維持）.
        public csd_f32 stop()
        {
            m_target = m_current;
            m_speed = 0.0f;
            return this;
        }

        // ばね処理を即終了する（目的値にする）.
        public csd_f32 finish()
        {
            m_current = m_target;
            m_speed = 0.0f;
            return this;
        }


        // ばね処理をリセットする.
        public csd_f32 reset()
        {
            m_speed = 0.0f;
            return this;
        }

        protected float m_current;
        protected float m_target;
        protected float m_speed;
        protected float m_spring;
        protected float m_damper;
    }

    public class csdf_f32 : csd_f32
    {
        public csdf_f32()
        {
        }

        public float force
        {
            get { return m_force; }
            set { m_force = value; }
        }

        public void update()
        {
            update(m_force);
            m_force = 0.0f;
        }

        protected float m_force;
    }
}
