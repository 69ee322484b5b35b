-- Helpers of the procedures. The code sends dates as text in en-US form ("12/13/2026" or "12/13/2026 8:00:00 AM"),
-- some with "MM/dd/yyyy HH:mm:ss", and "yyyy-MM-dd HH:mm:ss".
DELIMITER //
CREATE FUNCTION fn_ParseDate(p_Text VARCHAR(64)) RETURNS DATETIME DETERMINISTIC
BEGIN
  DECLARE v_Text VARCHAR(64) DEFAULT TRIM(p_Text);
  IF v_Text IS NULL OR v_Text = '' THEN RETURN NULL; END IF;
  IF v_Text REGEXP '^[0-9]{4}-' THEN RETURN CAST(v_Text AS DATETIME); END IF;
  IF v_Text REGEXP '[AaPp][Mm]$' THEN RETURN STR_TO_DATE(v_Text, '%m/%d/%Y %h:%i:%s %p'); END IF;
  IF v_Text REGEXP ':' THEN RETURN STR_TO_DATE(v_Text, '%m/%d/%Y %H:%i:%s'); END IF;
  RETURN STR_TO_DATE(v_Text, '%m/%d/%Y');
END //
-- The code passes lists of codes as 'A','B' or ''A'',''B'' (quoted for dynamic SQL); this tells whether a code is in one.
CREATE FUNCTION fn_InList(p_Code VARCHAR(64), p_List TEXT) RETURNS BOOLEAN DETERMINISTIC
BEGIN
  RETURN FIND_IN_SET(p_Code, REPLACE(REPLACE(REPLACE(p_List, '''', ''), ' ', ''), '"', '')) > 0;
END //
DELIMITER ;
