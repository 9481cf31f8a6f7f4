-- Part of the SQL Server stand-in: SQL Server's convert (style 102), dateadd (day) and datepart (weekday,
-- 1 for Sunday as with DATEFIRST 7) in PostgreSQL; TSql.cs quotes their first word.
create or replace function convert(target text, value date, style int) returns text
    as $$ select to_char(value, 'YYYY.MM.DD') $$ language sql immutable;
create or replace function dateadd(part text, number int, value date) returns date
    as $$ select value + number $$ language sql immutable;
create or replace function datepart(part text, value date) returns int
    as $$ select extract(dow from value)::int + 1 $$ language sql immutable;
