create table tbl_Row_Data_Main (
    feedbackdate date,
    question3 int,
    question5 int
);
