using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.FarmaciaPopular
{
    /// <remarks />
    [GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [SoapTypeAttribute(Namespace="http://service.datasus.org/", TypeName="UsuarioDTO")]
    [SoapIncludeAttribute(typeof(UsuarioFarmacia))]
    public abstract class Usuario {
        
        /// <remarks />
        [SoapElementAttribute(ElementName="senhaFarmacia", IsNullable=true)]
        public string SenhaFarmacia { get; set; }
        
        /// <remarks />
        [SoapElementAttribute(ElementName="senhaVendedor", IsNullable=true)]
        public string SenhaVendedor { get; set; }
        
        /// <remarks />
        [SoapElementAttribute(ElementName="usuarioFarmacia", IsNullable=true)]
        public string UsuarioFarmacia { get; set; }
        
        /// <remarks />
        [SoapElementAttribute(ElementName="usuarioVendedor", IsNullable=true)]
        public string UsuarioVendedor { get; set; }

        protected Usuario() { }
        protected Usuario(string senhaFarmacia, string senhaVendedor, string usuarioFarmacia, string usuarioVendedor)
        {
            SenhaFarmacia = senhaFarmacia;
            SenhaVendedor = senhaVendedor;
            UsuarioFarmacia = usuarioFarmacia;
            UsuarioVendedor = usuarioVendedor;
        }
    }

    /// <remarks />
    [GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [SoapTypeAttribute(Namespace="http://service.datasus.org/", TypeName="UsuarioFarmaciaDTO")]
    public class UsuarioFarmacia : Usuario {

        public UsuarioFarmacia() { }
        public UsuarioFarmacia(string senhaFarmacia, string senhaVendedor, string usuarioFarmacia, string usuarioVendedor)
            : base(senhaFarmacia, senhaVendedor, usuarioFarmacia, usuarioVendedor) { }

        public static UsuarioFarmacia Criar()
        {
            return new UsuarioFarmacia();
        }

        public UsuarioFarmacia SetarSenhaFarmacia(string senhaFarmacia)
        {
            SenhaFarmacia = senhaFarmacia;
            return this;
        }

        public UsuarioFarmacia SetarSenhaVendedor(string senhaVendedor)
        {
            SenhaVendedor = senhaVendedor;
            return this;
        }

        public UsuarioFarmacia SetarUsuarioFarmacia(string usuarioFarmacia)
        {
            this.UsuarioFarmacia = usuarioFarmacia;
            return this;
        }

        public UsuarioFarmacia SetarUsuarioVendedor(string usuarioVendedor)
        {
            UsuarioVendedor = usuarioVendedor;
            return this;
        }
    }
}
