-- Seed of a database stand-in (stubs/RtrdbServer) holding an empty database of version 5.100: the
-- target of the database converter (009) in its tests and in the run the README shows. Its tables
-- are those of the stand-in's own seed.sql (version 5.200) without the attributes that came with
-- 5.200 (application.enabletrt, method.cycle_length_timeout); only system_control has its row.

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
    masterslave_delay integer, ms_waitclock integer, ms_calval_wait integer,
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
    last_download datetime, last_accept_cal datetime,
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

-- The tables the converter converts by its own code that the source's seed holds too.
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

CREATE TABLE extresult (
    application_id integer, stream_id integer, result_index integer, result_type integer,
    status integer, result_name varchar, anlz_id integer, remapp integer, remstr integer,
    resnum integer, optimaname varchar, limitapp integer, limitref integer, adhref integer,
    polltimer integer, scanrate integer, saved_value float, linkapp integer, linkstrm integer,
    linkref integer, resapp integer, resstrm integer, resref integer, timestamp datetime,
    PRIMARY KEY (application_id, stream_id, result_index)
);

CREATE TABLE can_module (
    node integer, serial_number varchar, status integer, status_di varchar, moduleref varchar,
    PRIMARY KEY (node)
);

CREATE TABLE serial_settings (
    portnum integer, default_use varchar, configuration varchar, PRIMARY KEY (portnum)
);

CREATE TABLE modbus_addmap (
    modbus_address integer, slave_address integer, slave_address2 integer, deviceref varchar,
    ref_index integer, host_tagname varchar, description varchar, data_type varchar, anlz integer,
    application integer, stream integer, result integer, scale_factor integer, bad_value integer,
    value varchar, lastreceived datetime, value_type varchar, initvalue varchar, configure bool,
    write_offset integer, binref integer, binref2 integer, PRIMARY KEY (modbus_address)
);

-- The database's own row: the version the converter converts to.
INSERT INTO system_control (id, version, revision, name, boot_date, down_date, boot_count, db_ready, dm_ready,
    errors, warnings, notes, loop, unit, device_type, system_status, system_status_msg)
VALUES (1, '5.100', '1', 'Analyzer 2', '2024-01-01 08:00:00.000', '2024-01-01 08:00:00.000', 1, 1, 1,
    0, 0, 0, 1, 2, 16, 0, 'OK');
