CREATE TABLE Study_Info_Mst (
    sim_Patient_Id nvarchar(50),
    sim_Study_No int,
    sim_Study_Status nvarchar(20)
);
