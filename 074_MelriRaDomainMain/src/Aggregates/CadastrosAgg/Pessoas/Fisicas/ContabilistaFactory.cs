/*
 * Builder for Contabilista that keeps the CRC number, the CRC UF, the CNPJ and the permission flag
 * in fields set through chainable Setar methods. Criar first builds a CRC from the number and UF
 * with a CRCFactory obtained from FluentFactory<CRCFactory>.Init(), then passes that CRC with the
 * CNPJ and flag to the Contabilista constructor, so both constructors' checks apply.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas
{
    public class ContabilistaFactory
    {
        private string _numero;
        private UF _UfCRC;
        private string _cnpjContabilidade;
        private bool _permitirPainelZenrizo;

        public virtual ContabilistaFactory SetarNumeroCRC(string numero)
        {
            _numero = numero;
            return this;
        }

        public virtual ContabilistaFactory SetarUfCRC(UF uf)
        {
            _UfCRC = uf;
            return this;
        }

        public virtual ContabilistaFactory SetarCnpjContabilidade(string cnpjContabilidade)
        {
            _cnpjContabilidade = cnpjContabilidade;
            return this;
        }
        public virtual ContabilistaFactory SetarPermissaoZenrizoContabil(bool PermitirPainelZenrizoContabil)
        {
            _permitirPainelZenrizo = PermitirPainelZenrizoContabil;
            return this;
        }

        /// <summary>
        /// Setter order does not matter since fields are read only here; if
        /// SetarPermissaoZenrizoContabil was never called the flag is false.
        /// </summary>
        public virtual Contabilista Criar()
        {
            return new Contabilista(FluentFactory<CRCFactory>
                                        .Init()
                                            .SetarNumero(_numero)
                                            .SetarUF(_UfCRC)
                                            .Criar(),
                                        _cnpjContabilidade,
                                        _permitirPainelZenrizo);
        }
    }
}
