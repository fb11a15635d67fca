/*
 * Plain data record of two integers, two strings and a decimal discount. Every member is virtual
 * so AdicaoDtoNull can pin each getter to a fixed default.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    /// <summary>
    /// KnownType lets DataContract serialization accept an AdicaoDtoNull wherever an AdicaoDto is
    /// declared.
    /// </summary>
    [KnownType(typeof(AdicaoDtoNull))]
    public class AdicaoDto
    {
        public virtual int Numero { get; set; }

        public virtual int Sequencia { get; set; }

        private string codigoFabricante = string.Empty;

        public virtual string CodigoFabricante 
        {
            get { return this.codigoFabricante; }
            set { this.codigoFabricante = value; }
        }

        public virtual decimal ValorDesconto { get; set; }

        private string numeroDrawback = string.Empty;

        public virtual string NumeroDrawback 
        {
            get { return this.numeroDrawback; }
            set { this.numeroDrawback = value; }
        }
    }
}
