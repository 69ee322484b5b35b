// The page pieces derive from BasePage of the eInfra infrastructure.
global using MELNELIN.eInfra;
