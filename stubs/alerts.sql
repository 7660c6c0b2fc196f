-- Stand-in data: the alert engines, which write these logs, are not rebuilt here. A few alerts
-- in each engine's log for two users (1/1/USER1 and 2/1/USER2). MarketSegmentID holds the
-- store's mapped segment ids (1 NSE cash, 2 NSE F&O, 3 currency, 20 ND).
DELETE FROM tsm_alerts_log;
DELETE FROM nesper_alerts_log;

INSERT INTO tsm_alerts_log ("UserId", "GroupId", "UserCode", "MarketSegmentID", "Token", "AlertNumber", "Decimals",
    "InstrumentName", "Symbol", "Series", "ExpDate", "StrikePrice", "OptionType", "Param1", "Operator", "Param2", "Val1",
    "Remarks", "SetTime", "TriggeredTime") VALUES
(1, 1, 'USER1', 1, 2885, 1, 2, 'EQUITIES', 'RELIANCE', 'EQ', NULL, NULL, NULL, 1, 2, 24, 1500.5, 'Reliance breakout', '2026-12-01 09:15:00', '2026-12-01 10:02:11'),
(1, 1, 'USER1', 2, 35001, 2, 2, 'FUTIDX', 'NIFTY', 'XX', '2026-12-28', 0, 'XX', 1, 1, 24, 24000, 'Nifty future', '2026-12-01 09:16:00', NULL),
(1, 1, 'USER1', 2, 41250, 3, 2, 'OPTSTK', 'RELIANCE', 'XX', '2026-12-28', 1500, 'CE', 3, 1, 24, 1500.0, 'Call volume', '2026-12-01 09:17:00', NULL),
(1, 1, 'USER1', 3, 1101, 4, 4, 'FUTCUR', 'USDINR', 'XX', '2026-12-29', 0, 'XX', 1, 2, 24, 83.2525, 'Rupee', '2026-12-01 09:18:00', NULL),
(1, 1, 'USER1', 20, 7001, 5, 3, 'GSEC', 'GS2030', 'GS', NULL, NULL, NULL, 1, 4, 24, 101.125, 'Bond', '2026-12-01 09:19:00', NULL),
(1, 1, 'USER1', 1, 11536, 6, 2, 'EQUITIES', 'TCS', 'EQ', NULL, NULL, NULL, 1, 1, 12, NULL, 'Above close', '2026-12-01 09:20:00', NULL),
(1, 1, 'USER1', 1, 1594, 7, 2, 'EQUITIES', 'INFY', 'EQ', NULL, NULL, NULL, 7, 2, 24, 2.5, 'Infosys move', '2026-12-01 09:21:00', NULL),
(1, 1, 'USER1', 1, 1333, 8, 2, 'EQUITIES', 'HDFCBANK', 'EQ', NULL, NULL, NULL, 1, 3, NULL, 1600, 'Incomplete', '2026-12-01 09:22:00', NULL),
(1, 1, 'USER1', 1, 3045, 9, 2, 'EQUITIES', 'SBIN', 'EQ', NULL, NULL, NULL, 1, 2, 24, 800, 'SBI', '2026-12-01 09:23:00', NULL),
(1, 1, 'USER1', 1, 1660, 10, 2, 'EQUITIES', 'ITC', 'EQ', NULL, NULL, NULL, 1, 3, 24, 400, 'ITC dip', '2026-12-01 09:24:00', NULL),
(1, 1, 'USER1', 1, 5900, 11, 2, 'EQUITIES', 'AXISBANK', 'EQ', NULL, NULL, NULL, 9, 2, 24, 1200, 'Axis high', '2026-12-01 09:25:00', NULL),
(1, 1, 'USER1', 1, 1922, 12, 2, 'EQUITIES', 'KOTAKBANK', 'EQ', NULL, NULL, NULL, 10, 4, 24, 1700, 'Kotak low', '2026-12-01 09:26:00', NULL),
(2, 1, 'USER2', 1, 10604, 1, 2, 'EQUITIES', 'BHARTIARTL', 'EQ', NULL, NULL, NULL, 1, 2, 24, 1600, 'Airtel', '2026-12-02 09:15:00', NULL),
(2, 1, 'USER2', 1, 2475, 2, 2, 'EQUITIES', 'ONGC', 'EQ', NULL, NULL, NULL, 1, 3, 24, 250, 'ONGC', '2026-12-02 09:16:00', NULL);

INSERT INTO nesper_alerts_log ("UserId", "GroupId", "UserCode", "MarketSegmentID", "Token", "AlertNumber", "Decimals",
    "InstrumentName", "Symbol", "Series", "ExpDate", "StrikePrice", "OptionType", "Param1", "Operator", "Param2", "Val1",
    "Remarks", "SetTime", "TriggeredTime") VALUES
(1, 1, 'USER1', 1, 3787, 1, 2, 'EQUITIES', 'WIPRO', 'EQ', NULL, NULL, NULL, 1, 2, 24, 450, 'Wipro on Nesper', '2026-12-03 09:15:00', NULL),
(1, 1, 'USER1', 2, 41300, 2, 2, 'OPTIDX', 'NIFTY', 'XX', '2026-12-28', 24500, 'PE', 1, 3, 24, 120, 'Nifty put', '2026-12-03 09:16:00', NULL),
(2, 1, 'USER2', 1, 10999, 1, 2, 'EQUITIES', 'MARUTI', 'EQ', NULL, NULL, NULL, 1, 1, 24, 12000, 'Maruti on Nesper', '2026-12-03 09:17:00', NULL);
