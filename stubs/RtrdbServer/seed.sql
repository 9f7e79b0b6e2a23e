-- Seed of the stand-in for the analyzer's real-time database server (stubs/RtrdbServer).
-- Loaded into an in-memory SQLite database each time the stand-in starts: the analyzer tables and
-- columns that the workstation's jobs read and write, as the code's SQL and the generated data
-- access classes name them, with a few sample rows. Types: integer, float, varchar, bool,
-- datetime ('yyyy-mm-dd hh:mm:ss.fff'), binary. Add tables before the sample rows.

CREATE TABLE system_control (
    id integer, interval integer, ticktime integer, counter integer, active bool, continuous bool,
    version varchar, revision varchar, boot_date datetime, down_date datetime, boot_count integer,
    status_type integer, errors integer, warnings integer, notes integer, db_ready bool,
    mask_dm bool, dm_ready bool, db_needs_save bool, db_last_save datetime, db_save_int datetime,
    external_control bool, in_message varchar, loop integer, unit integer, name varchar,
    lid integer, language_cc integer, adh_application integer, anlzref integer,
    device_type integer, sne_file_ip varchar, sne_app_file varchar, sne_os_file varchar,
    sne_simulation integer, modbus_setting varchar, serial_number varchar, dm_version varchar,
    language_version varchar, opcflag bool, adh_trtformat integer, system_status integer,
    system_status_msg varchar, fault_do varchar, warning_do varchar, db_load_file varchar,
    startup_delay integer, ezchrom_binver integer, PRIMARY KEY (id)
);

CREATE TABLE system_info (
    id integer, os_version varchar, bios_version varchar, os_date varchar, daylighton varchar,
    daylightoff varchar, tzminuteswest integer, hostname varchar, ip_address varchar,
    ip_address_mask varchar, ip_address_gateway varchar, ethernet_type varchar, ip_usedhcp integer,
    syslog varchar, syslog_usedhcp integer, timeserver varchar, timeserver_usedhcp integer,
    ethernet_address varchar, flash_status integer, date varchar, time varchar, ip_email varchar,
    ip_dns varchar, dns_flag integer, ip_lan2 varchar, ip_lan2_mask varchar, cmd_file varchar,
    host_ip varchar, start_mode integer, options integer, local_change bool,
    db_save_options varchar, PRIMARY KEY (id)
);

CREATE TABLE users (
    name varchar, password varchar, activities varchar, level integer, default_user varchar,
    PRIMARY KEY (name)
);

CREATE TABLE analyzer (
    anlz_id integer, anlz_name varchar, type integer, ip_address varchar, loop integer,
    unit integer, status integer, local_ip integer, adhref integer, remref varchar,
    hae_app integer, hae_strm integer, hae_evt integer, version varchar, last_broadcast datetime,
    PRIMARY KEY (anlz_id)
);

CREATE TABLE application (
    application_id integer, application_name varchar, mode integer, sne_mode integer,
    active_app integer, active_sequence integer, paused_app integer, paused_sequence integer,
    ezchrom_reload datetime, curr_app integer, curr_seq integer, curr_seq_pos integer,
    next_app integer, next_seq integer, next_seq_pos integer, int_app integer, int_seq integer,
    int_seq_pos integer, curr_stream_id integer, cm_app integer, curr_method_id integer,
    stream_purge_clock float, waitclock float, total_cycle float, injection_lag float,
    clock_time float, curr_error integer, curr_warning integer, curr_error_type varchar,
    manualcalrun bool, autocal bool, autocal_app integer, autocal_seq integer,
    max_cal_reps integer, autoclear bool, inservice bool, enable bool, master integer,
    sim_clock bool, synch_sec integer, continuouscycle bool, app_status integer,
    app_status_msg varchar, next_stream_id integer, cal_status integer, fault_do varchar,
    warning_do varchar, application_type integer, streamstep_flag bool, autoval_app integer,
    autoval_seq integer, val_status integer, rem_anlzref integer, rem_master integer,
    masterslave_delay integer, ms_waitclock integer, ms_calval_wait integer, enabletrt bool,
    PRIMARY KEY (application_id)
);

CREATE TABLE stream (
    application_id integer, stream_id integer, sv_app integer, sv_id integer, sv2_app integer,
    sv2_id integer, sv3_app integer, sv3_id integer, sv4_app integer, sv4_id integer,
    sv5_app integer, sv5_id integer, sv6_app integer, sv6_id integer, stream_name varchar,
    calibrate bool, purge_time float, curr_error integer, prev_error integer, curr_warning integer,
    prev_warning integer, curr_error_type varchar, prev_error_type varchar, clear_results bool,
    current_cyctime datetime, previous_cyctime datetime, complete_flag bool,
    complete_time datetime, stream_status integer, stream_status_msg varchar, eoc_readme bool,
    readme_sec integer, runevent integer, setalarm integer,
    PRIMARY KEY (application_id, stream_id)
);

CREATE TABLE method (
    application_id integer, method_id integer, method_type integer, cycle_length float,
    injection_lag float, method_name varchar, flagged_for_download bool, amount_area bool,
    acq_all_chan bool, auto_update bool, curr_cal integer, run_type integer, bin_cyc binary, enable bool,
    last_download datetime, last_accept_cal datetime, cycle_length_timeout float,
    PRIMARY KEY (application_id, method_id)
);

CREATE TABLE alarm_log (
    appcontext integer, streamcontext integer, alarm_code integer, post_time datetime,
    latest_post_time datetime, alarm_type varchar, user_id varchar, cycle_time float,
    maint_type integer, status integer, alarmcount integer, appref integer, streamapp integer,
    streamref integer, check_time datetime, param3 varchar, param4 varchar, param5 varchar,
    param6 varchar, param7 varchar, param8 varchar, param9 varchar,
    PRIMARY KEY (appcontext, streamcontext, alarm_code, post_time)
);

CREATE TABLE result (
    application_id integer, stream_id integer, result_index integer, peakid integer,
    result_type integer, status integer, method_id integer, channel integer, program_id integer,
    result_name varchar, value_units varchar, cycle_runtime datetime, buffered_value float,
    saved_time datetime, saved_value float, limitapp integer, limitref integer, aoapp integer,
    aoref integer, logval integer, trtval integer, host_euhi float, decimal_places integer,
    doapp integer, doref integer, compare_value float, compare_margin float,
    compare_dev_percent float, compare_state integer, compare_max_drift float,
    compare_ref_comp_name varchar, pgmval integer,
    PRIMARY KEY (application_id, stream_id, result_index)
);

CREATE TABLE realtime_buffer (
    id integer, interval integer, ticktime integer, counter integer, active bool, continuous bool,
    buffer_id integer, detectorapp integer, detectorref integer, sample_interval float,
    points binary, in_ptr integer, out_ptr integer, statup_delay integer, x_full_scale integer,
    x_offset integer, y_full_scale integer, y_offset integer, PRIMARY KEY (id)
);

CREATE TABLE app_detector (
    application_id integer, id integer, ezid integer, hrdwr_id varchar, name varchar, type integer,
    ezname varchar, meas float, measapp integer, measref integer, status integer, dettype integer,
    minsamp float, maxsamp float, chrom_status integer, yunits varchar, ymult float,
    dobalance bool, dobalancelimit float, flame bool, flamediapp integer, flamediref integer,
    manigwrite bool, manigread bool, mandoapp integer, mandoref integer, disablewrite bool,
    disableread bool, disdoapp integer, disdoref integer, balance_sig float, balaiapp integer,
    balairef integer, balanceread float, balancewrite float, balaoapp integer, balaoref integer,
    gainwrite bool, gainread bool, gaindoapp integer, gaindoref integer, invertwrite bool,
    invertread bool, invertdoapp integer, invertdoref integer, gain_di_app integer,
    gain_di_ref integer, gain_en bool, gain_en_di_app integer, gain_en_di_ref integer,
    flame_en bool, flame_en_di_app integer, flame_en_di_ref integer, bias_en bool,
    bias_en_di_app integer, bias_en_di_ref integer, bridge_volt_read float,
    bridge_volt_write float, bridge_volt_aoapp integer, bridge_volt_aoref integer,
    bridge_current_read float, bridge_current_aiapp integer, bridge_current_airef integer,
    bridge_enable_write bool, bridge_enable_read bool, bridge_enable_doapp integer,
    bridge_enable_doref integer, bridge_gain_write float, bridge_gain_read float,
    bridge_gain_aoapp integer, bridge_gain_aoref integer, bridge_voltai_read float,
    bridge_volt_aiapp integer, bridge_volt_airef integer, bridge_power_read float,
    bridge_power_aiapp integer, bridge_power_airef integer, bridge_carrier integer,
    bridge_setcarrier bool, PRIMARY KEY (application_id, id)
);

CREATE TABLE chromatogram (
    application_id integer, stream_id integer, channel integer, cycle_runtime datetime,
    method_id integer, automvr bool, autolog bool, sample_interval float, sample_delay float,
    injection_lag float, conversion_factor float, base_freq float, x_axis_mult float,
    y_axis_mult float, x_axis_title varchar, y_axis_title varchar, point_count integer,
    markers binary, bin_pkr binary, bin_grr binary, bin_npk binary, bin_grp binary, bin_trc binary,
    name varchar, bin_sdr binary, bin_usm binary, bin_txt binary,
    PRIMARY KEY (application_id, stream_id, channel)
);

CREATE TABLE printjob (
    jobid integer, printer_id integer, status integer, printout binary, PRIMARY KEY (jobid)
);

CREATE TABLE timer (
    id integer, PRIMARY KEY (id)
);

-- Live tables of 028 (MxAnalyzer): the columns its system-control query names, the system
-- hardware, and the peak and channel tables it loads for the end of a cycle.
ALTER TABLE system_control ADD COLUMN application_key varchar;
ALTER TABLE system_control ADD COLUMN debug_option integer;

CREATE TABLE sys_hardware (
    hrdwr_id varchar, type integer, status integer, module_id varchar, channel integer, pic_id integer,
    PRIMARY KEY (hrdwr_id)
);

CREATE TABLE ezchrom_result_chrompeak (
    application_id integer, stream_id integer, method_id integer, channel integer, peak_index integer,
    cycle_runtime datetime, peak_name varchar, retention_time float, resolution float,
    corrected_area float, peak_height float,
    PRIMARY KEY (application_id, stream_id, method_id, channel, peak_index)
);

CREATE TABLE channel (
    application_id integer, method_id integer, channel integer, detectorapp integer, detectorref integer,
    enable bool, PRIMARY KEY (application_id, method_id, channel)
);

-- The formula editor (013): each result's formula, and the stream's flag that starts evaluating them.
ALTER TABLE result ADD COLUMN formula varchar;
ALTER TABLE result ADD COLUMN disableformula bool;
ALTER TABLE stream ADD COLUMN triggerformula integer;

CREATE TABLE sequence (
    application_id integer, id integer, name varchar, type integer, stopatend bool, seqpgm integer,
    seqpgmtype integer, return_app integer, return_sequence integer, default_flag integer,
    PRIMARY KEY (application_id, id)
);

CREATE TABLE app_tempctl (
    application_id integer, id integer, ezid integer, hrdwr_id varchar, name varchar, type integer,
    ezname varchar, meas float, measapp integer, measref integer, status integer, temptype integer,
    unitstype integer, setread float, setwrite float, setaoapp integer, setaoref integer,
    rampread float, rampwrite float, rampaoapp integer, rampaoref integer, devread float,
    devwrite float, devaoapp integer, devaoref integer, gainread float, gainwrite float,
    gainaoapp integer, gainaoref integer, enable bool, runread bool, rundoapp integer,
    rundoref integer, maxread float, maxwrite float, maxaoapp integer, maxaoref integer, pwm float,
    pwmaiapp integer, pwmairef integer, targetai float, targetaiapp integer, targetairef integer,
    dev float, devaiapp integer, devairef integer, heater_on bool, ondiapp integer, ondiref integer,
    tlimit bool, limdiapp integer, limdiref integer, ots bool, otsdiapp integer, otsdiref integer,
    rampable bool, equilibrate bool, sne_master integer, devicemin float, devicemax float,
    maxwait integer, waitdelta float, PRIMARY KEY (application_id, id)
);

CREATE TABLE app_pressctl (
    application_id integer, id integer, ezid integer, hrdwr_id varchar, name varchar, type integer,
    ezname varchar, meas float, measapp integer, measref integer, status integer, epctype integer,
    unitstype integer, outofcontrol bool, outdiapp integer, outdiref integer, pwmenread bool,
    pwmenwrite bool, pwmendoapp integer, pwmendoref integer, setread float, setwrite float,
    setaoapp integer, setaoref integer, devread float, devwrite float, devaoapp integer,
    devaoref integer, maxread float, maxwrite float, maxaoapp integer, maxaoref integer,
    rampable bool, equilibrate bool, sne_master integer, devicemin float, devicemax float,
    maxwait integer, waitdelta float, targetai float, targetaiapp integer, targetairef integer,
    dev float, devaiapp integer, devairef integer, pwm float, pwmaiapp integer, pwmairef integer,
    PRIMARY KEY (application_id, id)
);

CREATE TABLE appdo (
    application_id integer, id integer, ezid integer, name varchar, io_status integer, enable bool,
    hrdwr_id varchar, value bool, readback bool, text0 varchar, text1 varchar, limitapp integer,
    limitref integer, hrdwrapp integer, hrdwrref integer, auto_offtime integer, timerref integer,
    startupvalue bool, use_startupvalue bool, injection bool, PRIMARY KEY (application_id, id)
);

CREATE TABLE program (
    appcontext integer, id integer, instance integer, streamcontext varchar, runstream integer,
    name varchar, iargs varchar, rargs varchar, max_exec_time integer, enable bool, status integer,
    pgmfunction integer, dbfunction integer, pcode binary, scode binary, overrun_option integer,
    debug_option integer, runmethod integer, timestamp datetime, PRIMARY KEY (appcontext, id, instance)
);

-- The method model (030): the method's and each channel's binary sections.
ALTER TABLE method ADD COLUMN bin_run binary;
ALTER TABLE method ADD COLUMN bin_blh binary;
ALTER TABLE method ADD COLUMN bin_blf binary;
ALTER TABLE channel ADD COLUMN bin_npk binary;
ALTER TABLE channel ADD COLUMN bin_grp binary;
ALTER TABLE channel ADD COLUMN bin_int binary;
ALTER TABLE channel ADD COLUMN bin_mif binary;
ALTER TABLE channel ADD COLUMN bin_prf binary;
ALTER TABLE channel ADD COLUMN bin_map binary;
ALTER TABLE channel ADD COLUMN bin_bln binary;
ALTER TABLE channel ADD COLUMN bin_smo binary;
ALTER TABLE channel ADD COLUMN bin_sds binary;

CREATE TABLE sequence_entry (
    application_id integer, id integer, sqid integer, enable bool, method_id integer,
    interrupt integer, state integer, stream_state integer, screenstatus varchar, curr_cal integer,
    run_type integer, stream_app integer, stream_id integer, smapp integer, smstream integer,
    smmethod integer, PRIMARY KEY (application_id, id, sqid)
);

CREATE TABLE stream_method (
    application_id integer, stream_id integer, method_id integer, enable bool, automvr bool,
    autolog bool, mvrpgm integer, status varchar, autotrt bool, lognow bool, mvrnow integer,
    trtnow bool, hostref integer, PRIMARY KEY (application_id, stream_id, method_id)
);

-- Sample rows. system_control.version 5.200 is the current database version of the clients.
INSERT INTO system_control (id, version, revision, name, serial_number, boot_date, down_date, boot_count,
    db_ready, dm_ready, errors, warnings, notes, loop, unit, device_type, system_status, system_status_msg)
VALUES (1, '5.200', '1', 'Analyzer 1', 'SN-000001', '2024-01-01 08:00:00.000', '2024-01-01 08:00:00.000', 1,
    1, 1, 0, 0, 0, 1, 1, 16, 0, 'OK');
INSERT INTO system_info (id, os_version, hostname, ip_address, ip_address_mask, ip_address_gateway, ethernet_address,
    ip_usedhcp, timeserver_usedhcp, flash_status, local_change)
VALUES (1, '5.2', 'analyzer1', '127.0.0.1', '255.0.0.0', '127.0.0.1', '00-00-00-00-00-01', 1, 1, 0, 0);
INSERT INTO users (name, password, activities, level, default_user) VALUES
    ('PUBLIC', '', '', 0, 'operate'),
    ('operate', 'operate', '', 1, NULL),
    ('calibrate', 'calibrate', '', 2, NULL),
    ('maintain', 'maintain', '', 3, NULL),
    ('configure', 'configure', '', 4, NULL),
    ('SYSTEM', 'system', '', 99, NULL);
INSERT INTO analyzer (anlz_id, anlz_name, type, ip_address, loop, unit, status, local_ip, version)
VALUES (1, 'Analyzer 1', 0, '127.0.0.1', 1, 1, 0, 1, '5.200');
INSERT INTO application (application_id, application_name, mode, active_app, active_sequence, curr_stream_id,
    curr_method_id, inservice, enable, app_status, app_status_msg)
VALUES (1, 'Application 1', 0, 1, 1, 1, 1, 1, 1, 0, 'OK');
INSERT INTO stream (application_id, stream_id, stream_name, calibrate, stream_status, stream_status_msg) VALUES
    (1, 1, 'Stream 1', 0, 0, 'OK'),
    (1, 2, 'Stream 2', 0, 0, 'OK');
INSERT INTO method (application_id, method_id, method_type, cycle_length, method_name, bin_cyc, enable)
VALUES (1, 1, 0, 300.0, 'Method 1', X'0102030405', 1);
INSERT INTO alarm_log (appcontext, streamcontext, alarm_code, post_time, alarm_type, status, alarmcount)
VALUES (1, 1, 101, '2024-01-01 08:05:00.000', 'W', 0, 1);
INSERT INTO result (application_id, stream_id, result_index, result_type, method_id, channel, result_name,
    value_units, cycle_runtime, buffered_value, decimal_places) VALUES
    (1, 1, 1, 0, 1, 1, 'Methane', '%', '2024-01-01 08:05:00.000', 95.125, 3),
    (1, 1, 2, 0, 1, 1, 'Ethane', '%', '2024-01-01 08:05:00.000', 3.5, 3);
INSERT INTO chromatogram (application_id, stream_id, channel, cycle_runtime, method_id, sample_interval,
    x_axis_title, y_axis_title, point_count, name)
VALUES (1, 1, 1, '2024-01-01 08:05:00.000', 1, 0.05, 'Time', 'Signal', 0, 'Detector 1');
INSERT INTO printjob (jobid, printer_id, status, printout) VALUES (1, 1, 2, X'5265706f727420310d0a');
INSERT INTO printjob (jobid, printer_id, status, printout) VALUES (2, 2, 2, X'5265706f727420320d0a');
INSERT INTO realtime_buffer (id, buffer_id, detectorapp, detectorref, sample_interval, active)
VALUES (1, 1, 1, 1, 0.05, 0);
INSERT INTO app_detector (application_id, id, hrdwr_id, name, type, ezname, chrom_status, yunits)
VALUES (1, 1, '1', 'Detector 1', 0, 'Det1', 0, 'mV');
-- Rows of 028's live tables: hardware types 7 detector, 8 pressure and 6 temperature controller.
INSERT INTO sys_hardware (hrdwr_id, type, status, module_id, channel, pic_id) VALUES
    ('11-4-1-7-1', 7, 0, 'DPM', 1, 1),
    ('11-2-1-8-1', 8, 0, 'EPC', 1, 1),
    ('11-4-1-6-1', 6, 0, 'DPM', 1, 1);
INSERT INTO ezchrom_result_chrompeak (application_id, stream_id, method_id, channel, peak_index, cycle_runtime,
    peak_name, retention_time, resolution, corrected_area, peak_height) VALUES
    (1, 1, 1, 1, 1, '2024-01-01 08:05:00.000', 'Methane', 42.5, 2.1, 1520.0, 310.0);
INSERT INTO channel (application_id, method_id, channel, detectorapp, detectorref, enable) VALUES (1, 1, 1, 1, 1, 1);
-- Method 1's cycle (stop time 300 s), run record, detector 1's named peaks (Methane at 42.5 s)
-- and smoothing (boxcar, 7 points), in the binary layout the method model (030) writes.
UPDATE method SET bin_cyc = X'5B434379636C65446174615D00020000000000000000C07240000000000000000000000000000000005B434141494261736541727261795D000400000000000000',
    bin_run = X'5B4341616942617463685265636F72645D0006000000000000000100000000000000000000000000F03F0000000000000000000000000000F03F000000000000F03F000000000000F03F000000000000F03F000000000000F03F000000000000F03F0000000000000000000A00000053797374656D00000000000000000000000000000001000000'
WHERE application_id = 1 AND method_id = 1;
UPDATE channel SET bin_npk = X'5B434E616D65645065616B41727261795D000100000001000000010000005B434E616D65645065616B5D000300000000002A420000000001000000000088400000000000000000000000000000000000000000000000005B4343616C69624F626A6563745D0001000000010000004D657468616E65000000000000000000000000000000000000000000000000005B4343616C6962726174696F6E5D000100000000000000000000005B4343616C6962446174615D00020000000000000000000000000000000000000000005B4343757276654669745D00010000000000000000000000000000000000000002000000000000005B435143496E666F5D000200000000000000000000000000000000000000000000000000000000000000000000005B43436865636B537464496E666F41727261795D000100000000000000',
    bin_smo = X'5B43536D6F6F746841727261795D0001000000010000000100000001000000010000005B43536D6F6F74684974656D5D00010000000100000001000000000000000000000000000000000000000100000007000000426F7863617200506F696E74730000000000'
WHERE application_id = 1 AND method_id = 1 AND channel = 1;

-- The data logger (034): the stream block it archives with a cycle, and the alarm handler texts it
-- stores with an alarm.
ALTER TABLE stream ADD COLUMN bin_hdr binary;

CREATE TABLE alarmhandler (
    application_id integer, alarm_code integer, enable bool, programid integer, text varchar,
    dosetting integer, doapp integer, doref integer, stream_flag bool,
    PRIMARY KEY (application_id, alarm_code)
);

UPDATE stream SET bin_hdr = X'0708' WHERE application_id = 1 AND stream_id = 1;
INSERT INTO alarmhandler (application_id, alarm_code, enable, text) VALUES
    (1, 101, 1, 'Stream 1 out of range'),
    (1, 202, 1, 'Carrier gas pressure low');

-- Tables and rows of the front panel (055): display settings, sequences, the controllers shown on
-- the application screen, the application outputs and a stored chromatogram of stream 1.
CREATE TABLE dm_parameter (id integer, value integer, PRIMARY KEY (id));

INSERT INTO dm_parameter (id, value) VALUES (3, 1), (4, 1), (5, 0), (6, 0), (7, 0), (8, 1);
INSERT INTO sequence (application_id, id, name, type) VALUES (1, 1, 'Normal sequence', 1), (1, 2, 'Calibration', 2);
INSERT INTO sequence_entry (application_id, id, sqid, stream_app, stream_id, method_id, enable, interrupt,
    run_type, screenstatus, state, stream_state) VALUES
    (1, 1, 1, 1, 1, 1, 1, 0, 4, 'Curr', 0, 1),
    (1, 1, 2, 1, 2, 1, 1, 0, 4, 'Next', 0, 0);
INSERT INTO app_tempctl (application_id, id, name, meas, setread, pwm) VALUES (1, 1, 'Oven', 80.05, 80.0, 42.0);
INSERT INTO app_pressctl (application_id, id, name, meas, setread, unitstype) VALUES (1, 1, 'Carrier', 150.2, 150.0, 1);
INSERT INTO appdo (application_id, id, enable, name, readback, value, io_status, text0, text1) VALUES
    (1, 1, 1, 'Valve 1', 0, 0, 0, 'Off', 'On'),
    (1, 2, 1, 'Valve 2', 1, 1, 0, 'Off', 'On');
UPDATE chromatogram SET point_count = 300, bin_trc = X'5b434465745472616365496e666f5d00010000005b434368726f6d5374674368616e5d00010000000000803f6f12833a000000002c010000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d4070000e407000023080000fc080000960b0000a9120000b523000000480000f98b000052fb00004a99010020580200c815030099a3030060d8030099a30300c8150300205802004a99010052fb0000f98b000000480000b5230000a9120000960b0000fc08000023080000e4070000d4070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d1070000d5070000e0070000020800005c08000043090000660b000028100000091a0000352d0000e54f0000568a0000d8e500009f6a0100721c0200f2f60200e6ea030038de0400a8af0500f53d060070700600f53d0600a8af050038de0400e6ea0300f2f60200721c02009f6a0100d8e50000568a0000e54f0000352d0000091a000028100000660b0000430900005c08000002080000e0070000d5070000d1070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d1070000d3070000d7070000df070000ee0700000c08000043080000a808000059090000870a00007c0c00009f0f000083140000e51b0000b4260000073600000e4b0000f8660000c88a000023b7000015ec0000e0280100d46b010047b20100acf80100d43a020051740200f0a002003dbd0200f0c602003dbd0200f0a0020051740200d43a0200acf8010047b20100d46b0100e028010015ec000023b70000c88a0000f86600000e4b000007360000b4260000e51b0000831400009f0f00007c0c0000870a000059090000a8080000430800000c080000ee070000df070000d7070000d3070000d2070000d1070000d2070000d3070000d6070000dc070000e4070000f30700000c0800003408000074080000d908000074090000600a0000c00b0000c50d0000b0100000d41400009b1a000086220000302d00004d3b0000a44d00000b6500005d82000068a60000ded100003f050100c34001004384010027cf0100562002003076020097ce0200f6260300637c0300c5cb0300fd1104001e4c0400a177040091920400b09b040091920400a17704001e4c0400fd110400c5cb0300637c0300f626030097ce0200307602005620020027cf010043840100c34001003f050100ded1000068a600005d8200000b650000a44d00004d3b0000302d0000862200009b1a0000d4140000b0100000c50d0000c00b0000600a000074090000d908000074080000340800000c080000f3070000e4070000dc070000d6070000d3070000d2070000d1070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000d0070000000000000000f03f000020415b435472616365496e666f5d00010000000100000001000000000000004465746563746f722031000000803f5369676e616c20286d5629006f12833a54696d6520287329000000803f00009643000000000100000000000000000020414465746563746f72203100'
    WHERE application_id = 1 AND stream_id = 1 AND channel = 1;

ALTER TABLE channel ADD COLUMN apply_baseline bool;
ALTER TABLE channel ADD COLUMN acquisition_delay float;
ALTER TABLE channel ADD COLUMN run_duration float;
ALTER TABLE channel ADD COLUMN sample_rate float;
UPDATE channel SET apply_baseline = 0, acquisition_delay = 0.0, run_duration = 300.0, sample_rate = 20.0
    WHERE application_id = 1 AND method_id = 1 AND channel = 1;

CREATE TABLE appai (
    application_id integer, id integer, name varchar, enable bool, hrdwr_id varchar, value float,
    io_status integer, limitapp integer, limitref integer, PRIMARY KEY (application_id, id)
);
CREATE TABLE appao (
    application_id integer, id integer, name varchar, enable bool, hrdwr_id varchar, value float,
    io_status integer, limitapp integer, limitref integer, PRIMARY KEY (application_id, id)
);
CREATE TABLE appdi (
    application_id integer, id integer, name varchar, enable bool, hrdwr_id varchar, value bool,
    io_status integer, limitapp integer, limitref integer, PRIMARY KEY (application_id, id)
);
INSERT INTO appai (application_id, id, name, enable, value, io_status) VALUES (1, 1, 'Detector signal', 1, 2.0, 0);

-- The front panel's (055) other screens: the tables and columns their SQL reads, with a few rows
-- where a screen shows rows. Keys as the generated data access classes' key classes give them.
ALTER TABLE appai ADD COLUMN unittext varchar;
ALTER TABLE appai ADD COLUMN zero float;
ALTER TABLE appai ADD COLUMN fullscale float;
ALTER TABLE appai ADD COLUMN hrdwrapp integer;
ALTER TABLE appai ADD COLUMN hrdwrref integer;
ALTER TABLE appai ADD COLUMN avg_value float;
ALTER TABLE appai ADD COLUMN numpoints integer;
ALTER TABLE appai ADD COLUMN average bool;
ALTER TABLE appai ADD COLUMN avg_option integer;
ALTER TABLE appai ADD COLUMN avg_rate integer;
ALTER TABLE appai ADD COLUMN avgresapp integer;
ALTER TABLE appai ADD COLUMN avgresstr integer;
ALTER TABLE appai ADD COLUMN avgresref integer;
ALTER TABLE appao ADD COLUMN unittext varchar;
ALTER TABLE appao ADD COLUMN readback float;
ALTER TABLE appao ADD COLUMN zero float;
ALTER TABLE appao ADD COLUMN fullscale float;
ALTER TABLE appao ADD COLUMN hrdwrapp integer;
ALTER TABLE appao ADD COLUMN hrdwrref integer;
ALTER TABLE appao ADD COLUMN startupvalue float;
ALTER TABLE appao ADD COLUMN use_startupvalue bool;
ALTER TABLE appdi ADD COLUMN text0 varchar;
ALTER TABLE appdi ADD COLUMN text1 varchar;
ALTER TABLE appdi ADD COLUMN hrdwrapp integer;
ALTER TABLE appdi ADD COLUMN hrdwrref integer;

CREATE TABLE sys_ai (
    hrdwr_id varchar, adhref integer, status integer, exclusive bool, type integer, chanformat integer,
    timestamp datetime, fracfs_value float, rawvalue integer, datatype integer, scanenable bool,
    scanrate integer, PRIMARY KEY (hrdwr_id)
);
CREATE TABLE sys_ao (
    hrdwr_id varchar, adhref integer, status integer, exclusive bool, type integer, chanformat integer,
    timestamp datetime, fracfs_value float, rawvalue integer, rampable bool, datatype integer,
    use_failsafe bool, failsafe_value float, PRIMARY KEY (hrdwr_id)
);
CREATE TABLE sys_di (
    hrdwr_id varchar, adhref integer, status integer, exclusive bool, type integer, chanformat integer,
    timestamp datetime, value bool, scanenable bool, scanrate integer, failsafe_value bool,
    use_failsafe bool, PRIMARY KEY (hrdwr_id)
);
CREATE TABLE sys_do (
    hrdwr_id varchar, adhref integer, status integer, exclusive bool, type integer, chanformat integer,
    timestamp datetime, value bool, pulse_duration integer, pulse_polarity_neg integer,
    dotimerref integer, use_failsafe bool, failsafe_value bool, scanrate integer, PRIMARY KEY (hrdwr_id)
);

CREATE TABLE "limit" (
    application_id integer, limit_id integer, usehihi bool, hihivalue float, hihialarmapp integer,
    hihialarmref integer, usehi bool, hivalue float, hialarmapp integer, hialarmref integer,
    uselo bool, lovalue float, loalarmapp integer, loalarmref integer, uselolo bool, lolovalue float,
    loloalarmapp integer, loloalarmref integer, name varchar, PRIMARY KEY (application_id, limit_id)
);

CREATE TABLE extresult (
    application_id integer, stream_id integer, result_index integer, result_type integer,
    status integer, result_name varchar, anlz_id integer, remapp integer, remstr integer,
    resnum integer, optimaname varchar, limitapp integer, limitref integer, adhref integer,
    polltimer integer, scanrate integer, saved_value float, linkapp integer, linkstrm integer,
    linkref integer, resapp integer, resstrm integer, resref integer, timestamp datetime,
    PRIMARY KEY (application_id, stream_id, result_index)
);

CREATE TABLE statmon (
    id integer, status_option integer, streamapp integer, streamref integer, sourcekey varchar,
    sourceattribute integer, name varchar, current_value float, current_time datetime,
    current_status integer, scan_option integer, action integer, max_values integer,
    binvalues binary, bintimes binary, binstatus binary, counter integer, num_values integer,
    mean float, stdev float, rangehi float, rangelo float, report varchar, paramoffset integer,
    PRIMARY KEY (id)
);
CREATE TABLE statmon_rule (
    id integer, rulenum integer, ruletype integer, factor1 float, factor2 float, factor3 float,
    factor4 float, almapp integer, almref integer, PRIMARY KEY (id, rulenum)
);

CREATE TABLE host (
    host_id integer, host_name varchar, loop integer, unit integer, status integer, address varchar,
    adhref integer, type integer, host_def bool, print_def bool, scale_factor float, anlzref integer,
    lastused datetime, PRIMARY KEY (host_id)
);
CREATE TABLE printer (
    printer_id integer, printer_name varchar, loop integer, unit integer, address varchar,
    status integer, lastused datetime, adhref integer, type integer, alarms_def bool,
    results_def bool, calibration_def bool, PRIMARY KEY (printer_id)
);

CREATE TABLE program_schedule (
    appcontext integer, id integer, programref integer, sched_num integer, schedule_time varchar,
    schedule_day integer, freq_amt integer, freq_unit integer, nextruntime datetime, timerref integer,
    PRIMARY KEY (appcontext, id, programref, sched_num)
);
CREATE TABLE parameter (
    appcontext integer, streamcontext integer, parameter_id integer, parameter_name varchar,
    value varchar, qid integer, qtype integer, PRIMARY KEY (appcontext, streamcontext, parameter_id)
);

CREATE TABLE calpeak (
    application_id integer, method_id integer, channel integer, ref_type integer, cal_id integer,
    name varchar, margin float, manual_rf_used bool, manual_rf float, exp_ret_time float,
    ret_time_win float, meas_ret_time float,
    PRIMARY KEY (application_id, method_id, channel, ref_type, cal_id)
);
CREATE TABLE calgroup (
    application_id integer, method_id integer, channel integer, ref_type integer, cal_id integer,
    name varchar, margin float, manual_rf_used bool, manual_rf float,
    PRIMARY KEY (application_id, method_id, channel, ref_type, cal_id)
);
CREATE TABLE calibration_level (
    application_id integer, method_id integer, channel integer, ref_type integer, cal_id integer,
    level integer, known_conc float, measured_value float, new_blend float,
    new_response_factor float, old_measured_value float, response_factor float,
    PRIMARY KEY (application_id, method_id, channel, ref_type, cal_id, level)
);

CREATE TABLE cycle_event (
    application_id integer, method_id integer, id integer, name varchar, start_time float,
    duration float, program integer, detname varchar, enable bool, type integer, valveon bool,
    appdo integer, PRIMARY KEY (application_id, method_id, id)
);
CREATE TABLE integration_event (
    application_id integer, method_id integer, intevent_id integer, channel integer, enable bool,
    event_type integer, start_time float, stop_time float, value float,
    PRIMARY KEY (application_id, method_id, channel, intevent_id)
);
CREATE TABLE temperature_program (
    application_id integer, method_id integer, tempctlid integer, step_id integer, devtype integer,
    enable bool, hold_time float, "limit" float, maxdev float, mode integer, ramp_rate float,
    setpoint float, start_time float, stop_time float, usemaxdev bool,
    PRIMARY KEY (application_id, method_id, tempctlid, step_id)
);
CREATE TABLE pressure_program (
    application_id integer, method_id integer, pressctlid integer, step_id integer, mode integer,
    start_time float, stop_time float, hold_time float, enable bool, setpoint float, ramp_rate float,
    PRIMARY KEY (application_id, method_id, pressctlid, step_id)
);

CREATE TABLE archive (
    application_id integer, stream_id integer, cycle_runtime datetime,
    PRIMARY KEY (application_id, stream_id, cycle_runtime)
);
CREATE TABLE result_storage (
    application_id integer, cycle_runtime datetime, result_index integer, channel integer,
    result_type integer, stream_id integer, method_id integer, program_id integer,
    result_name varchar, value_units varchar, saved_value float, buffered_value float,
    PRIMARY KEY (application_id, cycle_runtime, result_index)
);
CREATE TABLE chromatogram_storage (
    application_id integer, cycle_runtime datetime, channel integer, stream_id integer,
    method_id integer, markers binary, sample_interval float, point_count integer,
    sample_delay float, x_axis_mult float, y_axis_mult float, x_axis_title varchar,
    y_axis_title varchar, bin_int binary, bin_mif binary, bin_npk binary, bin_grp binary,
    bin_prf binary, bin_map binary, bin_trc binary, bin_pkr binary, bin_grr binary,
    detr_name varchar, bin_bln binary, bin_sds binary, bin_sdr binary, bin_smo binary,
    bin_usm binary, bin_txt binary, PRIMARY KEY (application_id, cycle_runtime, channel)
);

CREATE TABLE remote_service (
    name varchar, isopen bool, lastpoll datetime, anlz_id integer, pb_ipaddress varchar,
    PRIMARY KEY (name)
);
CREATE TABLE mdataconnection (
    id integer, machine integer, username varchar, client_type varchar, env varchar, PRIMARY KEY (id)
);
CREATE TABLE mmi_panel (
    id integer, anlz_id integer, msg binary, type integer, repeatable bool, PRIMARY KEY (id)
);
CREATE TABLE adhbasicconnection (mmiref integer);

CREATE TABLE sne_ctrl (
    id integer, sne_name varchar, sne_type integer, serial_number varchar, sne_version varchar,
    os_version varchar, enable bool, status integer, bus_master integer, sne_config integer,
    simulation integer, load_option integer, load_status integer, boot_cnt integer,
    boot_date datetime, down_date datetime, sim_method bool, sne_conn_ref integer, PRIMARY KEY (id)
);
CREATE TABLE sne_module (
    hrdwr_id varchar, name varchar, status integer, serial_number varchar, revision varchar,
    type integer, PRIMARY KEY (hrdwr_id)
);
CREATE TABLE can_module (
    node integer, serial_number varchar, status integer, status_di varchar, moduleref varchar,
    PRIMARY KEY (node)
);
CREATE TABLE serial_settings (
    portnum integer, default_use varchar, configuration varchar, PRIMARY KEY (portnum)
);
CREATE TABLE opc (
    anlz integer, application integer, stream integer, streamname varchar, enable bool, force bool,
    nextstream integer, cyclelength integer, settime datetime, runstatus integer,
    alarmstatus integer, alarmmsg varchar, sysalmstatus integer, sysmsg varchar, binversion integer,
    numresults integer, lastreceived datetime, runevent integer, setalarm integer,
    changeflag bool, comm_time integer, xmit_count integer, localset bool, results binary,
    PRIMARY KEY (anlz, application, stream)
);
CREATE TABLE modbus_addmap (
    modbus_address integer, slave_address integer, slave_address2 integer, deviceref varchar,
    ref_index integer, host_tagname varchar, description varchar, data_type varchar, anlz integer,
    application integer, stream integer, result integer, scale_factor integer, bad_value integer,
    value varchar, lastreceived datetime, value_type varchar, initvalue varchar, configure bool,
    write_offset integer, binref integer, binref2 integer, PRIMARY KEY (modbus_address)
);

INSERT INTO sys_ai (hrdwr_id, status, type, chanformat, timestamp, fracfs_value, rawvalue, datatype, scanenable, scanrate)
VALUES ('11-1-1-1-1', 0, 1, 0, '2024-01-01 08:05:00.000', 0.25, 1024, 1, 1, 1000);
INSERT INTO sys_ao (hrdwr_id, status, type, chanformat, timestamp, fracfs_value, rawvalue, datatype)
VALUES ('11-1-1-2-1', 0, 2, 0, '2024-01-01 08:05:00.000', 0.5, 2048, 1);
INSERT INTO sys_di (hrdwr_id, status, type, chanformat, timestamp, value, scanenable, scanrate)
VALUES ('11-1-1-3-1', 0, 3, 0, '2024-01-01 08:05:00.000', 1, 1, 1000);
INSERT INTO sys_do (hrdwr_id, status, type, chanformat, timestamp, value, pulse_duration, pulse_polarity_neg)
VALUES ('11-1-1-4-1', 0, 4, 0, '2024-01-01 08:05:00.000', 0, 0, 0);
INSERT INTO appai (application_id, id, name, enable, hrdwr_id, value, io_status, unittext, zero, fullscale)
VALUES (1, 2, 'Sample flow', 1, '11-1-1-1-1', 12.5, 0, 'l/h', 0.0, 50.0);
INSERT INTO appao (application_id, id, name, enable, hrdwr_id, value, io_status, unittext, readback, zero, fullscale, limitapp, limitref)
VALUES (1, 1, 'Methane output', 1, '11-1-1-2-1', 95.125, 0, '%', 95.125, 0.0, 100.0, 1, 1);
INSERT INTO appdi (application_id, id, name, enable, hrdwr_id, value, io_status, text0, text1)
VALUES (1, 1, 'Sample flow alarm', 1, '11-1-1-3-1', 0, 0, 'OK', 'Low');
INSERT INTO appdo (application_id, id, enable, name, hrdwr_id, readback, value, io_status, text0, text1)
VALUES (1, 3, 1, 'Stream valve', '11-1-1-4-1', 0, 0, 0, 'Closed', 'Open');
INSERT INTO "limit" (application_id, limit_id, name, usehihi, hihivalue, usehi, hivalue, uselo, lovalue, uselolo, lolovalue)
VALUES (1, 1, 'Methane range', 0, 99.0, 1, 98.0, 1, 90.0, 0, 85.0);
INSERT INTO extresult (application_id, stream_id, result_index, result_type, status, result_name, anlz_id, remapp,
    remstr, resnum, saved_value, resapp, resstrm, resref, timestamp)
VALUES (1, 1, 1, 0, 0, 'Remote methane', 1, 1, 1, 1, 95.125, 1, 1, 1, '2024-01-01 08:05:00.000');
INSERT INTO statmon (id, name, sourcekey, sourceattribute, streamapp, streamref, current_value, current_time,
    current_status, scan_option, action, max_values, mean, stdev, rangehi, rangelo)
VALUES (1, 'Methane drift', 'result 1 1 1', 1, 1, 1, 95.125, '2024-01-01 08:05:00.000', 0, 0, 0, 10, 95.1, 0.02, 95.2, 95.0);
INSERT INTO statmon_rule (id, rulenum, ruletype, factor1, almapp, almref) VALUES (1, 1, 4, 1.0, 1, 101);
INSERT INTO host (host_id, host_name, address, loop, unit, status, type, host_def, anlzref, lastused)
VALUES (1, 'Host 1', '127.0.0.1', 1, 1, 0, 1, 1, 1, '2024-01-01 08:05:00.000');
INSERT INTO printer (printer_id, printer_name, address, loop, unit, status, type, alarms_def, results_def, calibration_def) VALUES
    (1, 'Printer 1', '127.0.0.1', 1, 1, 0, 1, 1, 1, 0),
    (2, 'Printer 2', '127.0.0.1', 1, 2, 0, 1, 0, 1, 1);
INSERT INTO program (appcontext, id, instance, name, iargs, rargs, enable, status, max_exec_time, runstream)
VALUES (1, 1, 1, 'Daily check', '1,2', '', 1, 0, 60, 1);
INSERT INTO program_schedule (appcontext, id, programref, sched_num, schedule_time, schedule_day, freq_amt, freq_unit, nextruntime)
VALUES (1, 1, 1, 1, '06:00', 127, 0, 0, '2024-01-02 06:00:00.000');
INSERT INTO parameter (appcontext, streamcontext, parameter_id, parameter_name, value, qid, qtype) VALUES
    (1, 0, 1, 'Check interval', '24', 0, 0),
    (1, 0, 2, 'Check limit', '0.5', 0, 0);
INSERT INTO calpeak (application_id, method_id, channel, ref_type, cal_id, name, margin, manual_rf_used, manual_rf,
    exp_ret_time, ret_time_win, meas_ret_time)
VALUES (1, 1, 1, 0, 1, 'Methane', 5.0, 0, 1.0, 42.5, 2.0, 42.4);
INSERT INTO calgroup (application_id, method_id, channel, ref_type, cal_id, name, margin, manual_rf_used, manual_rf)
VALUES (1, 1, 1, 1, 1, 'Light ends', 5.0, 0, 1.0);
INSERT INTO calibration_level (application_id, method_id, channel, ref_type, cal_id, level, known_conc, measured_value,
    new_blend, new_response_factor, old_measured_value, response_factor)
VALUES (1, 1, 1, 0, 1, 1, 95.0, 94.8, 95.0, 1.002, 94.6, 1.0);
INSERT INTO cycle_event (application_id, method_id, id, name, start_time, duration, program, enable, type, valveon, appdo) VALUES
    (1, 1, 1, 'Valve 1', 0.0, 10.0, 0, 1, 1, 1, 1),
    (1, 1, 2, 'Valve 1', 120.0, 0.0, 0, 1, 1, 0, 1);
INSERT INTO integration_event (application_id, method_id, intevent_id, channel, enable, event_type, start_time, stop_time, value)
VALUES (1, 1, 1, 1, 1, 1, 10.0, 280.0, 0.0);
INSERT INTO temperature_program (application_id, method_id, tempctlid, step_id, devtype, enable, hold_time, "limit", maxdev,
    mode, ramp_rate, setpoint, start_time, stop_time, usemaxdev)
VALUES (1, 1, 1, 1, 0, 1, 60.0, 150.0, 1.0, 1, 0.0, 80.0, 0.0, 60.0, 0);
INSERT INTO pressure_program (application_id, method_id, pressctlid, step_id, mode, start_time, stop_time, hold_time, enable, setpoint, ramp_rate)
VALUES (1, 1, 1, 1, 1, 0.0, 60.0, 60.0, 1, 150.0, 0.0);
INSERT INTO archive (application_id, stream_id, cycle_runtime) VALUES (1, 1, '2024-01-01 08:05:00.000');
INSERT INTO result_storage (application_id, cycle_runtime, result_index, channel, result_type, stream_id, method_id,
    result_name, value_units, saved_value, buffered_value) VALUES
    (1, '2024-01-01 08:05:00.000', 1, 1, 0, 1, 1, 'Methane', '%', 95.125, 95.125),
    (1, '2024-01-01 08:05:00.000', 2, 1, 0, 1, 1, 'Ethane', '%', 3.5, 3.5);
INSERT INTO chromatogram_storage (application_id, cycle_runtime, channel, stream_id, method_id, sample_interval, point_count,
    x_axis_title, y_axis_title, detr_name, bin_trc)
SELECT application_id, cycle_runtime, channel, stream_id, method_id, sample_interval, point_count, x_axis_title,
    y_axis_title, name, bin_trc FROM chromatogram WHERE application_id = 1 AND stream_id = 1 AND channel = 1;
INSERT INTO analyzer (anlz_id, anlz_name, type, ip_address, loop, unit, status, local_ip, remref, version)
VALUES (2, 'Optichrom 2', 32, '127.0.0.1', 1, 2, 0, 0, 'optichrom2', '');
INSERT INTO remote_service (name, isopen, lastpoll, anlz_id) VALUES ('optichrom2', 1, '2024-01-01 08:05:00.000', 2);
INSERT INTO mdataconnection (id, machine, username, client_type, env) VALUES (1, 2130706433, 'operate', 'rtrdb', 'HMI');
INSERT INTO realtime_buffer (id, buffer_id, sample_interval, active) VALUES (12, 2, 0.05, 0);
INSERT INTO sequence (application_id, id, name, type) VALUES (1, 3, 'Validation', 4);
INSERT INTO sequence_entry (application_id, id, sqid, stream_app, stream_id, method_id, enable, interrupt, run_type,
    screenstatus, state, stream_state) VALUES
    (1, 2, 1, 1, 1, 1, 1, 0, 2, '', 0, 0),
    (1, 3, 1, 1, 1, 1, 1, 0, 3, '', 0, 0);
INSERT INTO sne_ctrl (id, sne_name, sne_type, serial_number, sne_version, os_version, enable, status, bus_master,
    sne_config, simulation, load_option, load_status, boot_cnt, boot_date)
VALUES (1, 'SNE 1', 1, 'SNE-0001', '5.2', '5.2', 1, 0, 1, 0, 0, 0, 0, 1, '2024-01-01 08:00:00.000');
INSERT INTO sne_module (hrdwr_id, name, status, serial_number, revision, type) VALUES ('11-4-1', 'DPM', 0, 'DPM-0001', 'A', 1);
INSERT INTO can_module (node, serial_number, status, status_di, moduleref) VALUES (1, 'CAN-0001', 0, '', '11-4-1');
INSERT INTO serial_settings (portnum, default_use, configuration) VALUES (1, 'Modbus', '9600,8,N,1');
INSERT INTO opc (anlz, application, stream, streamname, enable, force, nextstream, runstatus, numresults, xmit_count, lastreceived, results)
VALUES (1, 1, 1, 'Stream 1', 1, 0, 2, 0, 2, 0, '2024-01-01 08:05:00.000', X'0040BE4200006040');
-- Values a running analyzer has and the panel reads: its own analyzer id, the method's injection
-- lag, the application's current and next sequence and its calibration and validation states.
UPDATE system_control SET lid = 1 WHERE id = 1;
UPDATE method SET injection_lag = 0.0 WHERE application_id = 1 AND method_id = 1;
UPDATE application SET curr_seq = 1, next_seq = 1, cal_status = 1, val_status = 1 WHERE application_id = 1;
-- The panel's debug switches (dm_parameter 101 to 112), all off.
INSERT INTO dm_parameter (id, value) VALUES (101, 0), (102, 0), (103, 0), (104, 0), (105, 0), (106, 0),
    (107, 0), (108, 0), (109, 0), (110, 0), (111, 0), (112, 0);
