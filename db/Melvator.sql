-- Melvator schema (SQL Server, T-SQL). Column order matters: the program inserts by position.

-- Catalogs kept by other parts of the program.
CREATE TABLE Sucursal (
    codigo_sucursal INTEGER IDENTITY(1,1) PRIMARY KEY,
    descripcion VARCHAR(50) NOT NULL
);

CREATE TABLE AreaSucursal (
    codigo_area INTEGER IDENTITY(1,1) PRIMARY KEY,
    codigo_sucursal INTEGER NOT NULL REFERENCES Sucursal (codigo_sucursal),
    descripcion VARCHAR(50) NULL
);

CREATE TABLE Ciudad (
    codigo_ciudad INTEGER IDENTITY(1,1) PRIMARY KEY,
    descripcion VARCHAR(50) NOT NULL
);

CREATE TABLE Trabajador (
    codigo_trab INTEGER IDENTITY(1,1) PRIMARY KEY,
    cedula VARCHAR(13) NOT NULL,
    nombre VARCHAR(50) NOT NULL,
    apellido VARCHAR(50) NOT NULL
);

-- Accident investigations.
CREATE TABLE InvAccidente (
    codigo_accidente INTEGER IDENTITY(1,1) PRIMARY KEY,
    fecha DATETIME NOT NULL,
    tipo_lugar CHAR(1) NOT NULL,
    codigo_area INTEGER NOT NULL,
    lugar VARCHAR(50) NULL,
    codigo_ciudad INTEGER NOT NULL,
    fecha_investigacion DATETIME NOT NULL,
    trabajo_realizado VARCHAR(100) NULL,
    descripcion VARCHAR(100) NULL,
    ci_condsubestandar VARCHAR(100) NULL,
    ci_actosubestandar VARCHAR(100) NULL,
    cb_factortrabajo VARCHAR(100) NULL,
    cb_factorpersonal VARCHAR(100) NULL,
    cb_deficitgestion VARCHAR(100) NULL,
    agente_accidente VARCHAR(100) NULL,
    parte_agente VARCHAR(100) NULL,
    fuente_actividad VARCHAR(100) NULL,
    analisis_contacto VARCHAR(100) NULL,
    dano_propiedad DECIMAL(15,2) NOT NULL,
    dism_porc_prod DECIMAL(15,2) NOT NULL,
    perdida_ambiental VARCHAR(100) NULL,
    md_gestion VARCHAR(100) NULL,
    md_causa_basica VARCHAR(100) NULL,
    md_causa_inmediata VARCHAR(100) NULL,
    nombre_investigador VARCHAR(100) NOT NULL,
    departamento VARCHAR(100) NOT NULL,
    fecha_entrega DATETIME NOT NULL
);

CREATE TABLE InvAccidentePersona (
    codigo_accidente INTEGER NOT NULL REFERENCES InvAccidente (codigo_accidente),
    nombre VARCHAR(50) NOT NULL,
    funcion VARCHAR(50) NOT NULL
);

CREATE TABLE InvAccidenteTrab (
    codigo_accidente INTEGER NOT NULL REFERENCES InvAccidente (codigo_accidente),
    codigo_trab INTEGER NOT NULL REFERENCES Trabajador (codigo_trab),
    tipo_lesion CHAR(1) NOT NULL,
    ubicacion VARCHAR(50) NULL,
    comentario VARCHAR(500) NULL
);

-- Training plans.
CREATE TABLE PlanCapacitacion (
    codigo_plan INTEGER IDENTITY(1,1) PRIMARY KEY,
    codigo_empresa INTEGER NOT NULL,
    tema VARCHAR(100) NOT NULL,
    objetivos VARCHAR(1000) NOT NULL,
    fecha_inicio DATETIME NOT NULL,
    fecha_fin DATETIME NOT NULL,
    facilitador VARCHAR(100) NOT NULL,
    costo DECIMAL(12,2) NOT NULL,
    bd_participante CHAR(1) NOT NULL,
    estado CHAR(1) NOT NULL
);

CREATE TABLE PlanCapacitacionSucursal (
    codigo_plan INTEGER NOT NULL REFERENCES PlanCapacitacion (codigo_plan),
    codigo_area INTEGER NOT NULL REFERENCES AreaSucursal (codigo_area)
);

CREATE TABLE PlanCapacitacionTrab (
    codigo_plan INTEGER NOT NULL REFERENCES PlanCapacitacion (codigo_plan),
    codigo_trab INTEGER NOT NULL REFERENCES Trabajador (codigo_trab)
);

-- Task analysis.
CREATE TABLE TareaCab (
    codigo_tarea INTEGER IDENTITY(1,1) PRIMARY KEY,
    codigo_interno VARCHAR(3) NOT NULL,
    descripcion VARCHAR(50) NOT NULL,
    lugar_realizacion VARCHAR(50) NOT NULL
);

CREATE TABLE SubTarea (
    codigo_subtarea INTEGER IDENTITY(1,1) PRIMARY KEY,
    codigo_tarea INTEGER NOT NULL REFERENCES TareaCab (codigo_tarea),
    orden INTEGER NOT NULL,
    descripcion VARCHAR(100) NOT NULL,
    peligro VARCHAR(250) NULL,
    riesgo VARCHAR(250) NULL,
    proteccion_personal VARCHAR(250) NULL,
    proteccion_colectiva VARCHAR(250) NULL
);

CREATE TABLE PasoSubTarea (
    codigo_subtarea INTEGER NOT NULL REFERENCES SubTarea (codigo_subtarea),
    descripcion VARCHAR(200) NOT NULL
);
