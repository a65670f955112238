@echo off
rem Stand-in installer of the stand-in server: it installs nothing and exits 0.
exit /b 0
