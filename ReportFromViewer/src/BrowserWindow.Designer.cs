using System.ComponentModel;
using System.Windows.Forms;

namespace ReportFromViewer
{
    partial class BrowserWindow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtDocumentoModelo = new System.Windows.Forms.TextBox();
            this.txtSerieDocumento = new System.Windows.Forms.TextBox();
            this.txtFolioDocumento = new System.Windows.Forms.TextBox();
            this.txtArchivoRDL = new System.Windows.Forms.TextBox();
            this.txtModo = new System.Windows.Forms.TextBox();
            this.txtPrev = new System.Windows.Forms.TextBox();
            this.txtCopia = new System.Windows.Forms.TextBox();
            this.txtCancel = new System.Windows.Forms.TextBox();
            this.txtUser = new System.Windows.Forms.TextBox();
            this.txtPsw = new System.Windows.Forms.TextBox();
            this.lblDocumentoModelo = new System.Windows.Forms.Label();
            this.lblSerieDoc = new System.Windows.Forms.Label();
            this.lblFolioDoc = new System.Windows.Forms.Label();
            this.lblEjercicio = new System.Windows.Forms.Label();
            this.lblTipoPeriodo = new System.Windows.Forms.Label();
            this.lblPeriodo = new System.Windows.Forms.Label();
            this.lblEmpleado = new System.Windows.Forms.Label();
            this.lblFechaInicial = new System.Windows.Forms.Label();
            this.lblFechaFin = new System.Windows.Forms.Label();
            this.lblArchivoRDL = new System.Windows.Forms.Label();
            this.txtEmpresa = new System.Windows.Forms.TextBox();
            this.txtOut = new System.Windows.Forms.TextBox();
            this.txtSesion = new System.Windows.Forms.TextBox();
            this.lblModo = new System.Windows.Forms.Label();
            this.lblPrev = new System.Windows.Forms.Label();
            this.lblCopia = new System.Windows.Forms.Label();
            this.txtM = new System.Windows.Forms.TextBox();
            this.lblCancel = new System.Windows.Forms.Label();
            this.txtEjercicio = new System.Windows.Forms.TextBox();
            this.txtTipoPeriodo = new System.Windows.Forms.TextBox();
            this.txtPeriodo = new System.Windows.Forms.TextBox();
            this.txtEmpleado = new System.Windows.Forms.TextBox();
            this.txtFechaInicial = new System.Windows.Forms.TextBox();
            this.txtFechaFinal = new System.Windows.Forms.TextBox();
            this.User = new System.Windows.Forms.Label();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblEmpresa = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblOut = new System.Windows.Forms.Label();
            this.lblSesion = new System.Windows.Forms.Label();
            this.btnViewer = new System.Windows.Forms.Button();
            this.txtValueZero = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtguiddocumento = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txtDocumentoModelo
            // 
            this.txtDocumentoModelo.Location = new System.Drawing.Point(144, 101);
            this.txtDocumentoModelo.Margin = new System.Windows.Forms.Padding(2);
            this.txtDocumentoModelo.Name = "txtDocumentoModelo";
            this.txtDocumentoModelo.Size = new System.Drawing.Size(76, 20);
            this.txtDocumentoModelo.TabIndex = 1;
            this.txtDocumentoModelo.Text = "2";
            // 
            // txtSerieDocumento
            // 
            this.txtSerieDocumento.Location = new System.Drawing.Point(144, 126);
            this.txtSerieDocumento.Margin = new System.Windows.Forms.Padding(2);
            this.txtSerieDocumento.Name = "txtSerieDocumento";
            this.txtSerieDocumento.Size = new System.Drawing.Size(76, 20);
            this.txtSerieDocumento.TabIndex = 2;
            // 
            // txtFolioDocumento
            // 
            this.txtFolioDocumento.Location = new System.Drawing.Point(144, 153);
            this.txtFolioDocumento.Margin = new System.Windows.Forms.Padding(2);
            this.txtFolioDocumento.Name = "txtFolioDocumento";
            this.txtFolioDocumento.Size = new System.Drawing.Size(76, 20);
            this.txtFolioDocumento.TabIndex = 3;
            this.txtFolioDocumento.Text = "1";
            // 
            // txtArchivoRDL
            // 
            this.txtArchivoRDL.Location = new System.Drawing.Point(93, 297);
            this.txtArchivoRDL.Margin = new System.Windows.Forms.Padding(2);
            this.txtArchivoRDL.Name = "txtArchivoRDL";
            this.txtArchivoRDL.Size = new System.Drawing.Size(76, 20);
            this.txtArchivoRDL.TabIndex = 10;
            this.txtArchivoRDL.Text = "pedido.rdl";
            // 
            // txtModo
            // 
            this.txtModo.Location = new System.Drawing.Point(234, 297);
            this.txtModo.Margin = new System.Windows.Forms.Padding(2);
            this.txtModo.Name = "txtModo";
            this.txtModo.Size = new System.Drawing.Size(76, 20);
            this.txtModo.TabIndex = 11;
            this.txtModo.Text = "0";
            // 
            // txtPrev
            // 
            this.txtPrev.Location = new System.Drawing.Point(93, 321);
            this.txtPrev.Margin = new System.Windows.Forms.Padding(2);
            this.txtPrev.Name = "txtPrev";
            this.txtPrev.Size = new System.Drawing.Size(76, 20);
            this.txtPrev.TabIndex = 12;
            this.txtPrev.Text = "1";
            // 
            // txtCopia
            // 
            this.txtCopia.Location = new System.Drawing.Point(234, 321);
            this.txtCopia.Margin = new System.Windows.Forms.Padding(2);
            this.txtCopia.Name = "txtCopia";
            this.txtCopia.Size = new System.Drawing.Size(76, 20);
            this.txtCopia.TabIndex = 13;
            this.txtCopia.Text = "0";
            // 
            // txtCancel
            // 
            this.txtCancel.Location = new System.Drawing.Point(93, 356);
            this.txtCancel.Margin = new System.Windows.Forms.Padding(2);
            this.txtCancel.Name = "txtCancel";
            this.txtCancel.Size = new System.Drawing.Size(76, 20);
            this.txtCancel.TabIndex = 14;
            this.txtCancel.Text = "0";
            // 
            // txtUser
            // 
            this.txtUser.Location = new System.Drawing.Point(234, 356);
            this.txtUser.Margin = new System.Windows.Forms.Padding(2);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new System.Drawing.Size(76, 20);
            this.txtUser.TabIndex = 15;
            this.txtUser.Text = "SUPERVISOR";
            // 
            // txtPsw
            // 
            this.txtPsw.Location = new System.Drawing.Point(93, 392);
            this.txtPsw.Margin = new System.Windows.Forms.Padding(2);
            this.txtPsw.Name = "txtPsw";
            this.txtPsw.Size = new System.Drawing.Size(76, 20);
            this.txtPsw.TabIndex = 16;
            // 
            // lblDocumentoModelo
            // 
            this.lblDocumentoModelo.AutoSize = true;
            this.lblDocumentoModelo.Location = new System.Drawing.Point(21, 104);
            this.lblDocumentoModelo.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblDocumentoModelo.Name = "lblDocumentoModelo";
            this.lblDocumentoModelo.Size = new System.Drawing.Size(100, 13);
            this.lblDocumentoModelo.TabIndex = 10;
            this.lblDocumentoModelo.Text = "Documento Modelo";
            // 
            // lblSerieDoc
            // 
            this.lblSerieDoc.AutoSize = true;
            this.lblSerieDoc.Location = new System.Drawing.Point(21, 126);
            this.lblSerieDoc.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSerieDoc.Name = "lblSerieDoc";
            this.lblSerieDoc.Size = new System.Drawing.Size(106, 13);
            this.lblSerieDoc.TabIndex = 11;
            this.lblSerieDoc.Text = "Serie del Documento";
            // 
            // lblFolioDoc
            // 
            this.lblFolioDoc.AutoSize = true;
            this.lblFolioDoc.Location = new System.Drawing.Point(21, 153);
            this.lblFolioDoc.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblFolioDoc.Name = "lblFolioDoc";
            this.lblFolioDoc.Size = new System.Drawing.Size(104, 13);
            this.lblFolioDoc.TabIndex = 12;
            this.lblFolioDoc.Text = "Folio del Documento";
            // 
            // lblEjercicio
            // 
            this.lblEjercicio.AutoSize = true;
            this.lblEjercicio.Location = new System.Drawing.Point(21, 181);
            this.lblEjercicio.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblEjercicio.Name = "lblEjercicio";
            this.lblEjercicio.Size = new System.Drawing.Size(47, 13);
            this.lblEjercicio.TabIndex = 13;
            this.lblEjercicio.Text = "Ejercicio";
            // 
            // lblTipoPeriodo
            // 
            this.lblTipoPeriodo.AutoSize = true;
            this.lblTipoPeriodo.Location = new System.Drawing.Point(163, 181);
            this.lblTipoPeriodo.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblTipoPeriodo.Name = "lblTipoPeriodo";
            this.lblTipoPeriodo.Size = new System.Drawing.Size(67, 13);
            this.lblTipoPeriodo.TabIndex = 14;
            this.lblTipoPeriodo.Text = "Tipo Periodo";
            // 
            // lblPeriodo
            // 
            this.lblPeriodo.AutoSize = true;
            this.lblPeriodo.Location = new System.Drawing.Point(21, 214);
            this.lblPeriodo.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblPeriodo.Name = "lblPeriodo";
            this.lblPeriodo.Size = new System.Drawing.Size(43, 13);
            this.lblPeriodo.TabIndex = 15;
            this.lblPeriodo.Text = "Periodo";
            // 
            // lblEmpleado
            // 
            this.lblEmpleado.AutoSize = true;
            this.lblEmpleado.Location = new System.Drawing.Point(163, 214);
            this.lblEmpleado.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblEmpleado.Name = "lblEmpleado";
            this.lblEmpleado.Size = new System.Drawing.Size(54, 13);
            this.lblEmpleado.TabIndex = 16;
            this.lblEmpleado.Text = "Empleado";
            // 
            // lblFechaInicial
            // 
            this.lblFechaInicial.AutoSize = true;
            this.lblFechaInicial.Location = new System.Drawing.Point(21, 251);
            this.lblFechaInicial.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblFechaInicial.Name = "lblFechaInicial";
            this.lblFechaInicial.Size = new System.Drawing.Size(67, 13);
            this.lblFechaInicial.TabIndex = 17;
            this.lblFechaInicial.Text = "Fecha Inicial";
            // 
            // lblFechaFin
            // 
            this.lblFechaFin.AutoSize = true;
            this.lblFechaFin.Location = new System.Drawing.Point(21, 273);
            this.lblFechaFin.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblFechaFin.Name = "lblFechaFin";
            this.lblFechaFin.Size = new System.Drawing.Size(54, 13);
            this.lblFechaFin.TabIndex = 18;
            this.lblFechaFin.Text = "Fecha Fin";
            // 
            // lblArchivoRDL
            // 
            this.lblArchivoRDL.AutoSize = true;
            this.lblArchivoRDL.Location = new System.Drawing.Point(21, 300);
            this.lblArchivoRDL.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblArchivoRDL.Name = "lblArchivoRDL";
            this.lblArchivoRDL.Size = new System.Drawing.Size(68, 13);
            this.lblArchivoRDL.TabIndex = 19;
            this.lblArchivoRDL.Text = "Archivo RDL";
            // 
            // txtEmpresa
            // 
            this.txtEmpresa.Location = new System.Drawing.Point(253, 392);
            this.txtEmpresa.Margin = new System.Windows.Forms.Padding(2);
            this.txtEmpresa.Name = "txtEmpresa";
            this.txtEmpresa.Size = new System.Drawing.Size(76, 20);
            this.txtEmpresa.TabIndex = 17;
            this.txtEmpresa.Text = "adempresa1";
            // 
            // txtOut
            // 
            this.txtOut.Location = new System.Drawing.Point(93, 428);
            this.txtOut.Margin = new System.Windows.Forms.Padding(2);
            this.txtOut.Name = "txtOut";
            this.txtOut.Size = new System.Drawing.Size(76, 20);
            this.txtOut.TabIndex = 18;
            // 
            // txtSesion
            // 
            this.txtSesion.Location = new System.Drawing.Point(93, 468);
            this.txtSesion.Margin = new System.Windows.Forms.Padding(2);
            this.txtSesion.Name = "txtSesion";
            this.txtSesion.Size = new System.Drawing.Size(217, 20);
            this.txtSesion.TabIndex = 20;
            // 
            // lblModo
            // 
            this.lblModo.AutoSize = true;
            this.lblModo.Location = new System.Drawing.Point(181, 300);
            this.lblModo.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblModo.Name = "lblModo";
            this.lblModo.Size = new System.Drawing.Size(34, 13);
            this.lblModo.TabIndex = 23;
            this.lblModo.Text = "Modo";
            // 
            // lblPrev
            // 
            this.lblPrev.AutoSize = true;
            this.lblPrev.Location = new System.Drawing.Point(21, 328);
            this.lblPrev.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblPrev.Name = "lblPrev";
            this.lblPrev.Size = new System.Drawing.Size(29, 13);
            this.lblPrev.TabIndex = 24;
            this.lblPrev.Text = "Prev";
            // 
            // lblCopia
            // 
            this.lblCopia.AutoSize = true;
            this.lblCopia.Location = new System.Drawing.Point(181, 328);
            this.lblCopia.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblCopia.Name = "lblCopia";
            this.lblCopia.Size = new System.Drawing.Size(34, 13);
            this.lblCopia.TabIndex = 25;
            this.lblCopia.Text = "Copia";
            // 
            // txtM
            // 
            this.txtM.Location = new System.Drawing.Point(253, 428);
            this.txtM.Margin = new System.Windows.Forms.Padding(2);
            this.txtM.Name = "txtM";
            this.txtM.Size = new System.Drawing.Size(63, 20);
            this.txtM.TabIndex = 19;
            // 
            // lblCancel
            // 
            this.lblCancel.AutoSize = true;
            this.lblCancel.Location = new System.Drawing.Point(21, 359);
            this.lblCancel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblCancel.Name = "lblCancel";
            this.lblCancel.Size = new System.Drawing.Size(40, 13);
            this.lblCancel.TabIndex = 27;
            this.lblCancel.Text = "Cancel";
            // 
            // txtEjercicio
            // 
            this.txtEjercicio.Location = new System.Drawing.Point(83, 178);
            this.txtEjercicio.Margin = new System.Windows.Forms.Padding(2);
            this.txtEjercicio.Name = "txtEjercicio";
            this.txtEjercicio.Size = new System.Drawing.Size(53, 20);
            this.txtEjercicio.TabIndex = 4;
            // 
            // txtTipoPeriodo
            // 
            this.txtTipoPeriodo.Location = new System.Drawing.Point(234, 178);
            this.txtTipoPeriodo.Margin = new System.Windows.Forms.Padding(2);
            this.txtTipoPeriodo.Name = "txtTipoPeriodo";
            this.txtTipoPeriodo.Size = new System.Drawing.Size(76, 20);
            this.txtTipoPeriodo.TabIndex = 5;
            // 
            // txtPeriodo
            // 
            this.txtPeriodo.Location = new System.Drawing.Point(83, 214);
            this.txtPeriodo.Margin = new System.Windows.Forms.Padding(2);
            this.txtPeriodo.Name = "txtPeriodo";
            this.txtPeriodo.Size = new System.Drawing.Size(53, 20);
            this.txtPeriodo.TabIndex = 6;
            // 
            // txtEmpleado
            // 
            this.txtEmpleado.Location = new System.Drawing.Point(234, 211);
            this.txtEmpleado.Margin = new System.Windows.Forms.Padding(2);
            this.txtEmpleado.Name = "txtEmpleado";
            this.txtEmpleado.Size = new System.Drawing.Size(76, 20);
            this.txtEmpleado.TabIndex = 7;
            // 
            // txtFechaInicial
            // 
            this.txtFechaInicial.Location = new System.Drawing.Point(144, 248);
            this.txtFechaInicial.Margin = new System.Windows.Forms.Padding(2);
            this.txtFechaInicial.Name = "txtFechaInicial";
            this.txtFechaInicial.Size = new System.Drawing.Size(76, 20);
            this.txtFechaInicial.TabIndex = 8;
            // 
            // txtFechaFinal
            // 
            this.txtFechaFinal.Location = new System.Drawing.Point(144, 273);
            this.txtFechaFinal.Margin = new System.Windows.Forms.Padding(2);
            this.txtFechaFinal.Name = "txtFechaFinal";
            this.txtFechaFinal.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.txtFechaFinal.Size = new System.Drawing.Size(76, 20);
            this.txtFechaFinal.TabIndex = 9;
            // 
            // User
            // 
            this.User.AutoSize = true;
            this.User.Location = new System.Drawing.Point(181, 359);
            this.User.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.User.Name = "User";
            this.User.Size = new System.Drawing.Size(29, 13);
            this.User.TabIndex = 34;
            this.User.Text = "User";
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(21, 395);
            this.lblPassword.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(53, 13);
            this.lblPassword.TabIndex = 35;
            this.lblPassword.Text = "Password";
            // 
            // lblEmpresa
            // 
            this.lblEmpresa.AutoSize = true;
            this.lblEmpresa.Location = new System.Drawing.Point(181, 395);
            this.lblEmpresa.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblEmpresa.Name = "lblEmpresa";
            this.lblEmpresa.Size = new System.Drawing.Size(48, 13);
            this.lblEmpresa.TabIndex = 36;
            this.lblEmpresa.Text = "Empresa";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(181, 431);
            this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(68, 13);
            this.label4.TabIndex = 37;
            this.label4.Text = "Monousuario";
            // 
            // lblOut
            // 
            this.lblOut.AutoSize = true;
            this.lblOut.Location = new System.Drawing.Point(21, 431);
            this.lblOut.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblOut.Name = "lblOut";
            this.lblOut.Size = new System.Drawing.Size(24, 13);
            this.lblOut.TabIndex = 38;
            this.lblOut.Text = "Out";
            // 
            // lblSesion
            // 
            this.lblSesion.AutoSize = true;
            this.lblSesion.Location = new System.Drawing.Point(15, 468);
            this.lblSesion.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSesion.Name = "lblSesion";
            this.lblSesion.Size = new System.Drawing.Size(39, 13);
            this.lblSesion.TabIndex = 39;
            this.lblSesion.Text = "Sesión";
            // 
            // btnViewer
            // 
            this.btnViewer.Location = new System.Drawing.Point(106, 522);
            this.btnViewer.Name = "btnViewer";
            this.btnViewer.Size = new System.Drawing.Size(156, 31);
            this.btnViewer.TabIndex = 22;
            this.btnViewer.Text = "Llamar Viewer";
            this.btnViewer.UseVisualStyleBackColor = true;
            this.btnViewer.Click += new System.EventHandler(this.Viewer_Click);
            // 
            // txtValueZero
            // 
            this.txtValueZero.Location = new System.Drawing.Point(93, 499);
            this.txtValueZero.Margin = new System.Windows.Forms.Padding(2);
            this.txtValueZero.Name = "txtValueZero";
            this.txtValueZero.Size = new System.Drawing.Size(76, 20);
            this.txtValueZero.TabIndex = 21;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 501);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 13);
            this.label1.TabIndex = 42;
            this.label1.Text = "Impr.en cero";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(24, 79);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(92, 13);
            this.label2.TabIndex = 43;
            this.label2.Text = "GUID Documento";
            // 
            // txtguiddocumento
            // 
            this.txtguiddocumento.Location = new System.Drawing.Point(144, 79);
            this.txtguiddocumento.Name = "txtguiddocumento";
            this.txtguiddocumento.Size = new System.Drawing.Size(166, 20);
            this.txtguiddocumento.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(24, 5);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(287, 13);
            this.label3.TabIndex = 44;
            this.label3.Text = "No se recibieron parámetros correctos para ejecutar el visor";
            // 
            // BrowserWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(345, 561);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtguiddocumento);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtValueZero);
            this.Controls.Add(this.btnViewer);
            this.Controls.Add(this.lblSesion);
            this.Controls.Add(this.lblOut);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lblEmpresa);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.User);
            this.Controls.Add(this.txtFechaFinal);
            this.Controls.Add(this.txtFechaInicial);
            this.Controls.Add(this.txtEmpleado);
            this.Controls.Add(this.txtPeriodo);
            this.Controls.Add(this.txtTipoPeriodo);
            this.Controls.Add(this.txtEjercicio);
            this.Controls.Add(this.lblCancel);
            this.Controls.Add(this.txtM);
            this.Controls.Add(this.lblCopia);
            this.Controls.Add(this.lblPrev);
            this.Controls.Add(this.lblModo);
            this.Controls.Add(this.txtSesion);
            this.Controls.Add(this.txtOut);
            this.Controls.Add(this.txtEmpresa);
            this.Controls.Add(this.lblArchivoRDL);
            this.Controls.Add(this.lblFechaFin);
            this.Controls.Add(this.lblFechaInicial);
            this.Controls.Add(this.lblEmpleado);
            this.Controls.Add(this.lblPeriodo);
            this.Controls.Add(this.lblTipoPeriodo);
            this.Controls.Add(this.lblEjercicio);
            this.Controls.Add(this.lblFolioDoc);
            this.Controls.Add(this.lblSerieDoc);
            this.Controls.Add(this.lblDocumentoModelo);
            this.Controls.Add(this.txtPsw);
            this.Controls.Add(this.txtUser);
            this.Controls.Add(this.txtCancel);
            this.Controls.Add(this.txtCopia);
            this.Controls.Add(this.txtPrev);
            this.Controls.Add(this.txtModo);
            this.Controls.Add(this.txtArchivoRDL);
            this.Controls.Add(this.txtFolioDocumento);
            this.Controls.Add(this.txtSerieDocumento);
            this.Controls.Add(this.txtDocumentoModelo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "BrowserWindow";
            this.Opacity = 0D;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DalrirenReportViewer";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private TextBox txtDocumentoModelo;

        private TextBox txtSerieDocumento;

        private TextBox txtFolioDocumento;
        private TextBox txtArchivoRDL;
        private TextBox txtModo;
        private TextBox txtPrev;
        private TextBox txtCopia;

        private TextBox txtCancel;

        private TextBox txtUser;

        private TextBox txtPsw;

        private Label lblDocumentoModelo;

        private Label lblSerieDoc;

        private Label lblFolioDoc;

        private Label lblEjercicio;

        private Label lblTipoPeriodo;

        private Label lblPeriodo;

        private Label lblEmpleado;

        private Label lblFechaInicial;

        private Label lblFechaFin;

        private Label lblArchivoRDL;
        private TextBox txtEmpresa;

        private TextBox txtOut;

        private TextBox txtSesion;

        private Label lblModo;

        private Label lblPrev;

        private Label lblCopia;

        private TextBox txtM;

        private Label lblCancel;

        private TextBox txtEjercicio;

        private TextBox txtTipoPeriodo;

        private TextBox txtPeriodo;

        private TextBox txtEmpleado;

        private TextBox txtFechaInicial;

        private TextBox txtFechaFinal;

        private Label User;

        private Label lblPassword;

        private Label lblEmpresa;

        private Label label4;

        private Label lblOut;

        private Label lblSesion;

        private Button btnViewer;
        private TextBox txtValueZero;
        private Label label1;
        private Label label2;
        private TextBox txtguiddocumento;
        private Label label3;
    }
}
