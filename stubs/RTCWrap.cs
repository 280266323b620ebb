// Stand-in for the control cards and their Windows driver DLLs, reached through RTC5Wrap and
// RTC6Wrap. It holds only the calls the driver makes. Every call writes one line name(args) to
// the console and is kept in Calls. The card keeps its position in bits, runs lists at once,
// records a sample per jump (laser 0) or mark (laser 1) while a trigger is set, and reports the
// encoder counts that a test or the example puts in EncoderX and EncoderY. Opening returns
// InitCode, 0 unless a test sets it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;

namespace AuroraLaserScanner
{
    /// <summary>
    /// RTC5 card driver: the shared calls and the RTC5-only ones.
    /// </summary>
    public class RTC5Wrap : RTCWrap<RTC5Wrap>
    {
        public static uint init_rtc5_dll()
        {
            Call(nameof(init_rtc5_dll));
            return InitCode;
        }

        public static void free_rtc5_dll()
        {
            Call(nameof(free_rtc5_dll));
        }

        public static void set_port_default(uint port, uint value)
        {
            Call(nameof(set_port_default), port, value);
        }

        public static void n_init_fly_2d(uint n, int offsetX, int offsetY)
        {
            Call(nameof(n_init_fly_2d), n, offsetX, offsetY);
        }
    }

    /// <summary>
    /// RTC6 card driver: the shared calls and the RTC6-only ones.
    /// </summary>
    public class RTC6Wrap : RTCWrap<RTC6Wrap>
    {
        public static uint init_rtc6_dll()
        {
            Call(nameof(init_rtc6_dll));
            return InitCode;
        }

        public static void free_rtc6_dll()
        {
            Call(nameof(free_rtc6_dll));
        }

        public static uint acquire_rtc(uint n)
        {
            // This stub always returns the requested card number. The RTC6 library returns the
            // number only when it acquires the card, and returns 0 when it fails.
            Call(nameof(acquire_rtc), n);
            return n;
        }

        public static void release_rtc(uint n)
        {
            Call(nameof(release_rtc), n);
        }

        public static void select_rtc(uint n)
        {
            Call(nameof(select_rtc), n);
        }

        public static void n_init_fly_2d(uint n, int offsetX, int offsetY, uint value)
        {
            Call(nameof(n_init_fly_2d), n, offsetX, offsetY, value);
        }
    }

    /// <summary>
    /// The calls both cards share. Each card type gets its own static state.
    /// </summary>
    public class RTCWrap<TCard>
    {
        public static readonly List<string> Calls = new List<string>();

        public static uint InitCode;

        public static int EncoderX;

        public static int EncoderY;

        private static int m_x, m_y, m_z;

        private static uint m_listSpace;

        private static uint m_lastError;

        private static bool m_recording;

        private static readonly List<int[]> m_samples = new List<int[]>();

        private static readonly Stopwatch m_timer = Stopwatch.StartNew();

        protected static void Call(string name, params object[] args)
        {
            string line = name + "(" + string.Join(", ", args.Select(a => Convert.ToString(a, CultureInfo.InvariantCulture))) + ")";
            Console.WriteLine(line);
            Calls.Add(line);
        }

        private static void MoveTo(int x, int y, int laser)
        {
            m_x = x;
            m_y = y;
            if (m_recording)
            {
                m_samples.Add(new[] { x, y, laser, 0 });
            }
        }

        private static uint Load(bool found)
        {
            uint code = found ? 0u : 1u;
            if (code != 0)
            {
                m_lastError = code;
            }
            return code;
        }

        public static uint n_load_program_file(uint n, string path)
        {
            Call(nameof(n_load_program_file), n, path);
            // This stub reads nothing and returns 0 or 1 depending only on whether the folder or
            // file exists. The library actually loads the files onto the card.
            return Load(Directory.Exists(path));
        }

        public static uint n_load_correction_file(uint n, string name, uint no, uint dimension)
        {
            Call(nameof(n_load_correction_file), n, name, no, dimension);
            return Load(File.Exists(name));
        }

        public static uint get_last_error()
        {
            Call(nameof(get_last_error));
            return m_lastError;
        }

        public static uint get_dll_version()
        {
            Call(nameof(get_dll_version));
            // This stub returns a fixed 0, where the library returns its version number. The card
            // version call below behaves the same way.
            return 0;
        }

        public static uint n_get_rtc_version(uint n)
        {
            Call(nameof(n_get_rtc_version), n);
            return 0;
        }

        public static void save_and_restart_timer()
        {
            Call(nameof(save_and_restart_timer));
            m_timer.Restart();
        }

        public static double get_time()
        {
            Call(nameof(get_time));
            return m_timer.Elapsed.TotalSeconds;
        }

        public static uint n_upload_transform(uint n, uint head, uint[] table)
        {
            Call(nameof(n_upload_transform), n, head);
            return 0;
        }

        /// <summary>
        /// This stub leaves x and y unchanged and ignores the table, while the library converts the
        /// coordinates through the uploaded table.
        /// </summary>
        public static uint transform(ref int x, ref int y, uint[] table, uint code)
        {
            Call(nameof(transform), x, y, code);
            return 0;
        }

        public static void n_control_command(uint n, uint head, uint axis, uint data)
        {
            Call(nameof(n_control_command), n, head, axis, data);
        }

        public static int n_get_value(uint n, uint signal)
        {
            Call(nameof(n_get_value), n, signal);
            return signal == 1 ? m_x : signal == 2 ? m_y : signal == 4 ? m_z : 0;
        }

        public static void n_goto_xy(uint n, int x, int y)
        {
            Call(nameof(n_goto_xy), n, x, y);
            MoveTo(x, y, 0);
        }

        public static void n_goto_xyz(uint n, int x, int y, int z)
        {
            Call(nameof(n_goto_xyz), n, x, y, z);
            m_z = z;
            MoveTo(x, y, 0);
        }

        /// <summary>
        /// This stub applies jump, mark and arc moves at the call. On the card these are list
        /// commands, which take effect only once the list runs.
        /// </summary>
        public static void n_jump_abs(uint n, int x, int y)
        {
            Call(nameof(n_jump_abs), n, x, y);
            MoveTo(x, y, 0);
        }

        public static void n_jump_rel(uint n, int x, int y)
        {
            Call(nameof(n_jump_rel), n, x, y);
            MoveTo(m_x + x, m_y + y, 0);
        }

        public static void n_jump_abs_3d(uint n, int x, int y, int z)
        {
            Call(nameof(n_jump_abs_3d), n, x, y, z);
            m_z = z;
            MoveTo(x, y, 0);
        }

        public static void n_jump_rel_3d(uint n, int x, int y, int z)
        {
            Call(nameof(n_jump_rel_3d), n, x, y, z);
            m_z += z;
            MoveTo(m_x + x, m_y + y, 0);
        }

        public static void n_mark_abs(uint n, int x, int y)
        {
            Call(nameof(n_mark_abs), n, x, y);
            MoveTo(x, y, 1);
        }

        public static void n_mark_rel(uint n, int x, int y)
        {
            Call(nameof(n_mark_rel), n, x, y);
            MoveTo(m_x + x, m_y + y, 1);
        }

        public static void n_arc_abs(uint n, int x, int y, double angle)
        {
            Call(nameof(n_arc_abs), n, x, y, angle);
            MoveTo(x, y, 1);
        }

        public static void n_arc_rel(uint n, int x, int y, double angle)
        {
            Call(nameof(n_arc_rel), n, x, y, angle);
            MoveTo(m_x + x, m_y + y, 1);
        }

        public static void n_para_jump_abs(uint n, int x, int y, uint para)
        {
            Call(nameof(n_para_jump_abs), n, x, y, para);
            MoveTo(x, y, 0);
        }

        public static void n_para_jump_rel(uint n, int x, int y, uint para)
        {
            Call(nameof(n_para_jump_rel), n, x, y, para);
            MoveTo(m_x + x, m_y + y, 0);
        }

        public static void n_para_mark_abs(uint n, int x, int y, uint para)
        {
            Call(nameof(n_para_mark_abs), n, x, y, para);
            MoveTo(x, y, 1);
        }

        public static void n_para_mark_rel(uint n, int x, int y, uint para)
        {
            Call(nameof(n_para_mark_rel), n, x, y, para);
            MoveTo(m_x + x, m_y + y, 1);
        }

        public static void n_fly_return(uint n, int x, int y)
        {
            Call(nameof(n_fly_return), n, x, y);
            MoveTo(x, y, 0);
        }

        public static void n_set_defocus(uint n, int z)
        {
            Call(nameof(n_set_defocus), n, z);
            m_z = z;
        }

        public static void n_set_defocus_list(uint n, int z)
        {
            Call(nameof(n_set_defocus_list), n, z);
            m_z = z;
        }

        public static void n_home_position(uint n, int x, int y)
        {
            Call(nameof(n_home_position), n, x, y);
        }

        public static void n_home_position_xyz(uint n, int x, int y, int z)
        {
            Call(nameof(n_home_position_xyz), n, x, y, z);
        }

        public static void n_park_position(uint n, uint mode, int x, int y)
        {
            Call(nameof(n_park_position), n, mode, x, y);
        }

        public static void n_park_return(uint n, uint mode, int x, int y)
        {
            Call(nameof(n_park_return), n, mode, x, y);
        }

        public static void n_config_list(uint n, uint mem1, uint mem2)
        {
            Call(nameof(n_config_list), n, mem1, mem2);
            m_listSpace = mem1;
        }

        public static uint n_get_list_space(uint n)
        {
            Call(nameof(n_get_list_space), n);
            return m_listSpace;
        }

        public static void n_set_start_list(uint n, uint list)
        {
            Call(nameof(n_set_start_list), n, list);
        }

        public static uint n_load_list(uint n, uint list, uint pos)
        {
            Call(nameof(n_load_list), n, list, pos);
            return 0;
        }

        public static void n_set_end_of_list(uint n)
        {
            Call(nameof(n_set_end_of_list), n);
        }

        public static void n_execute_list(uint n, uint list)
        {
            Call(nameof(n_execute_list), n, list);
        }

        public static void n_start_loop(uint n)
        {
            Call(nameof(n_start_loop), n);
        }

        public static void n_quit_loop(uint n)
        {
            Call(nameof(n_quit_loop), n);
        }

        public static void n_auto_change(uint n)
        {
            Call(nameof(n_auto_change), n);
        }

        public static void n_stop_execution(uint n)
        {
            Call(nameof(n_stop_execution), n);
        }

        /// <summary>
        /// This stub always reports not busy, so waits end at once. The card reports busy while a
        /// list is running.
        /// </summary>
        public static void n_get_status(uint n, out uint busy, out uint pos)
        {
            Call(nameof(n_get_status), n);
            busy = 0;
            pos = 0;
        }

        public static uint n_read_status(uint n)
        {
            Call(nameof(n_read_status), n);
            return 0;
        }

        public static uint n_get_marking_info(uint n)
        {
            Call(nameof(n_get_marking_info), n);
            return 0;
        }

        public static uint n_get_startstop_info(uint n)
        {
            Call(nameof(n_get_startstop_info), n);
            return 0;
        }

        public static void n_long_delay(uint n, uint delay)
        {
            Call(nameof(n_long_delay), n, delay);
        }

        public static void n_select_cor_table(uint n, uint headA, uint headB)
        {
            Call(nameof(n_select_cor_table), n, headA, headB);
        }

        public static void n_set_control_mode(uint n, uint mode)
        {
            Call(nameof(n_set_control_mode), n, mode);
        }

        public static void n_set_laser_mode(uint n, uint mode)
        {
            Call(nameof(n_set_laser_mode), n, mode);
        }

        public static void n_set_laser_control(uint n, uint ctrl)
        {
            Call(nameof(n_set_laser_control), n, ctrl);
        }

        public static void n_set_firstpulse_killer(uint n, uint length)
        {
            Call(nameof(n_set_firstpulse_killer), n, length);
        }

        public static void n_config_laser_signals(uint n, uint config)
        {
            Call(nameof(n_config_laser_signals), n, config);
        }

        public static void n_set_port_default(uint n, uint port, uint value)
        {
            Call(nameof(n_set_port_default), n, port, value);
        }

        public static void n_set_laser_timing(uint n, uint halfPeriod, uint pulseLength1, uint pulseLength2, uint timeBase)
        {
            Call(nameof(n_set_laser_timing), n, halfPeriod, pulseLength1, pulseLength2, timeBase);
        }

        public static void n_set_laser_pulses(uint n, uint halfPeriod, uint pulseLength)
        {
            Call(nameof(n_set_laser_pulses), n, halfPeriod, pulseLength);
        }

        public static void n_set_laser_pulses_ctrl(uint n, uint halfPeriod, uint pulseLength)
        {
            Call(nameof(n_set_laser_pulses_ctrl), n, halfPeriod, pulseLength);
        }

        public static void n_set_standby(uint n, uint halfPeriod, uint pulseLength)
        {
            Call(nameof(n_set_standby), n, halfPeriod, pulseLength);
        }

        public static void n_set_laser_delays(uint n, int laserOnDelay, uint laserOffDelay)
        {
            Call(nameof(n_set_laser_delays), n, laserOnDelay, laserOffDelay);
        }

        public static void n_set_scanner_delays(uint n, uint jump, uint mark, uint polygon)
        {
            Call(nameof(n_set_scanner_delays), n, jump, mark, polygon);
        }

        public static void n_set_jump_speed_ctrl(uint n, double speed)
        {
            Call(nameof(n_set_jump_speed_ctrl), n, speed);
        }

        public static void n_set_jump_speed(uint n, double speed)
        {
            Call(nameof(n_set_jump_speed), n, speed);
        }

        public static void n_set_mark_speed(uint n, double speed)
        {
            Call(nameof(n_set_mark_speed), n, speed);
        }

        public static void n_laser_signal_on(uint n)
        {
            Call(nameof(n_laser_signal_on), n);
        }

        public static void n_laser_signal_off(uint n)
        {
            Call(nameof(n_laser_signal_off), n);
        }

        public static void n_laser_on_list(uint n, uint period)
        {
            Call(nameof(n_laser_on_list), n, period);
        }

        public static void n_enable_laser(uint n)
        {
            Call(nameof(n_enable_laser), n);
        }

        public static void n_disable_laser(uint n)
        {
            Call(nameof(n_disable_laser), n);
        }

        public static void set_laser_pin_out(uint pins)
        {
            Call(nameof(set_laser_pin_out), pins);
        }

        public static void set_laser_pin_out_list(uint pins)
        {
            Call(nameof(set_laser_pin_out_list), pins);
        }

        public static void n_write_da_x(uint n, uint port, uint value)
        {
            Call(nameof(n_write_da_x), n, port, value);
        }

        public static void n_write_da_x_list(uint n, uint port, uint value)
        {
            Call(nameof(n_write_da_x_list), n, port, value);
        }

        public static void n_set_vector_control(uint n, uint port, uint value)
        {
            Call(nameof(n_set_vector_control), n, port, value);
        }

        public static void n_para_laser_on_pulses_list(uint n, uint period, uint pulses, uint para)
        {
            Call(nameof(n_para_laser_on_pulses_list), n, period, pulses, para);
        }

        public static void n_set_angle(uint n, uint head, double angle, uint atOnce)
        {
            Call(nameof(n_set_angle), n, head, angle, atOnce);
        }

        public static void n_set_angle_list(uint n, uint head, double angle, uint atOnce)
        {
            Call(nameof(n_set_angle_list), n, head, angle, atOnce);
        }

        public static void n_set_offset(uint n, uint head, int x, int y, uint atOnce)
        {
            Call(nameof(n_set_offset), n, head, x, y, atOnce);
        }

        public static void n_set_offset_list(uint n, uint head, int x, int y, uint atOnce)
        {
            Call(nameof(n_set_offset_list), n, head, x, y, atOnce);
        }

        public static void n_set_rot_center(uint n, int x, int y)
        {
            Call(nameof(n_set_rot_center), n, x, y);
        }

        public static void n_set_rot_center_list(uint n, int x, int y)
        {
            Call(nameof(n_set_rot_center_list), n, x, y);
        }

        public static void n_set_fly_x(uint n, double scale)
        {
            Call(nameof(n_set_fly_x), n, scale);
        }

        public static void n_set_fly_y(uint n, double scale)
        {
            Call(nameof(n_set_fly_y), n, scale);
        }

        public static void n_set_fly_rot(uint n, double resolution)
        {
            Call(nameof(n_set_fly_rot), n, resolution);
        }

        public static void n_set_fly_rot_pos(uint n, double resolution)
        {
            Call(nameof(n_set_fly_rot_pos), n, resolution);
        }

        public static void n_activate_fly_xy(uint n, double scaleX, double scaleY)
        {
            Call(nameof(n_activate_fly_xy), n, scaleX, scaleY);
        }

        public static void n_simulate_encoder(uint n, uint encoderNo)
        {
            Call(nameof(n_simulate_encoder), n, encoderNo);
        }

        public static void n_get_encoder(uint n, out int encoder0, out int encoder1)
        {
            Call(nameof(n_get_encoder), n);
            encoder0 = EncoderX;
            encoder1 = EncoderY;
        }

        public static void n_store_encoder(uint n, uint pos)
        {
            Call(nameof(n_store_encoder), n, pos);
        }

        public static void n_read_encoder(uint n, out int encoder0_1, out int encoder1_1, out int encoder0_2, out int encoder1_2)
        {
            Call(nameof(n_read_encoder), n);
            encoder0_1 = encoder0_2 = EncoderX;
            encoder1_1 = encoder1_2 = EncoderY;
        }

        public static void n_wait_for_encoder(uint n, int value, uint encoderNo)
        {
            Call(nameof(n_wait_for_encoder), n, value, encoderNo);
        }

        public static void n_wait_for_encoder_mode(uint n, int value, uint encoderNo, int mode)
        {
            Call(nameof(n_wait_for_encoder_mode), n, value, encoderNo, mode);
        }

        public static void n_wait_for_encoder_in_range(uint n, int minX, int maxX, int minY, int maxY)
        {
            Call(nameof(n_wait_for_encoder_in_range), n, minX, maxX, minY, maxY);
        }

        public static void n_set_wobbel_mode(uint n, uint transversal, uint longitudinal, double frequency, int mode)
        {
            Call(nameof(n_set_wobbel_mode), n, transversal, longitudinal, frequency, mode);
        }

        public static void n_set_wobbel_direction(uint n, int dX, int dY)
        {
            Call(nameof(n_set_wobbel_direction), n, dX, dY);
        }

        public static void n_set_wobbel_vector(uint n, double transversal, double longitudinal, uint period, float power)
        {
            Call(nameof(n_set_wobbel_vector), n, transversal, longitudinal, period, power);
        }

        public static void n_set_trigger(uint n, uint period, uint signal1, uint signal2)
        {
            Call(nameof(n_set_trigger), n, period, signal1, signal2);
            StartRecording();
        }

        public static void n_set_trigger4(uint n, uint period, uint signal1, uint signal2, uint signal3, uint signal4)
        {
            Call(nameof(n_set_trigger4), n, period, signal1, signal2, signal3, signal4);
            StartRecording();
        }

        private static void StartRecording()
        {
            m_samples.Clear();
            m_recording = true;
        }

        /// <summary>
        /// This stub leaves recording switched on, so later moves keep adding samples until the
        /// next trigger clears them. The library stops the measurement.
        /// </summary>
        public static void n_stop_trigger(uint n)
        {
            Call(nameof(n_stop_trigger), n);
        }

        public static void n_measurement_status(uint n, out uint busy, out uint pos)
        {
            Call(nameof(n_measurement_status), n);
            // This stub reports the number of samples taken so far as the position and never
            // reports busy.
            busy = 0;
            pos = (uint)m_samples.Count;
        }

        public static void n_get_waveform(uint n, uint channel, uint number, int[] buffer)
        {
            Call(nameof(n_get_waveform), n, channel, number);
            for (int i = 0; i < number && i < m_samples.Count; i++)
            {
                // This stub maps channel 1 to 4 onto the x, y, laser and 0 columns of each sample,
                // whatever signals the trigger chose. The card returns the signal that was
                // recorded on that channel.
                buffer[i] = m_samples[i][channel - 1];
            }
        }
    }
}
