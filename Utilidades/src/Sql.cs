using System;
using System.Data;
using System.Data.SqlClient;

namespace Utilidades
{
    /// <summary>
    /// Conexión a la base de datos de una empresa (SQL Server, System.Data.SqlClient): ejecuta una consulta,
    /// guarda sus filas y las recorre desde la primera.
    /// </summary>
    public class Sql
    {
        private SqlConnection conexion;
        protected DataTable tabla;
        protected int fila;

        //Misma cadena que la llave del repositorio de conexiones (InterfazVelrilorFormatos.SQL.RepositorioConexionesBD)
        public string CadenaConexion { get; private set; }

        public Sql(string ip, string instancia, string catalogo, string usuario, string contrasena)
        {
            CadenaConexion = "Data Source=" + ip + "\\" + instancia + ";Initial Catalog=" + catalogo +
                ";Persist Security Info=True;User ID=" + usuario + ";Password=" + contrasena;
            conexion = new SqlConnection(CadenaConexion);
        }

        public bool ExisteConexion()
        {
            return conexion.State != ConnectionState.Broken;
        }

        public void AbrirConexion()
        {
            if (conexion.State != ConnectionState.Open)
            {
                conexion.Open();
            }
        }

        public string CerrarConexion()
        {
            try
            {
                conexion.Close();
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        public virtual void EjecutaQuery(string aQuery, params SqlParameter[] aParametros)
        {
            AbrirConexion();
            using (SqlCommand comando = new SqlCommand(aQuery, conexion))
            {
                comando.Parameters.AddRange(aParametros);
                tabla = new DataTable();
                new SqlDataAdapter(comando).Fill(tabla);
            }
            fila = 0;
        }

        public bool hayRegistros()
        {
            return tabla != null && fila < tabla.Rows.Count;
        }

        public bool siguienteFila()
        {
            fila++;
            return hayRegistros();
        }

        //Fila actual de la última consulta; null cuando no hay
        public DataRow FilaActual
        {
            get { return hayRegistros() ? tabla.Rows[fila] : null; }
        }
    }
}
