using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor
{
    public class IndicadoresPresencaComprador
    {
        /// <summary>
        /// (Nο antigo layout era definido como "Não se aplica") NF-e normal – Default Pode ser aplicado para NFC-e e NF-e, desde que a venda ou saída ocorra nas dependências físicas do emitente. Ex. – operação realizada na loja, respeitando as características mencionadas acima
        /// </summary>
        public const int NaoSeAplica = 0;

        /// <summary>
        /// Operação presencial
        /// </summary>
        public const Int32 OperacaoPresencial = 1;

        /// <summary>
        /// Operação não presencial, pela Internet
        /// </summary>
        public const Int32 OperacaoNaoPresencialPelaInternet = 2;

        /// <summary>
        /// Operação não presencial, Teleatendimento
        /// </summary>
        public const Int32 OperacaoNaoPresencialTeleatendimento = 3;

        /// <summary>
        /// NFC-e em operação com entrega a domicílio
        /// </summary>
        public const Int32 NfceEmOperacaoComEntregaADomicilio = 4;

        /// <summary>
        /// Operação presencial, fora do estabelecimento
        /// </summary>
        public const Int32 OperacaoPresencialForaEstabelecimento = 5;

        /// <summary>
        /// Operação não presencial, outros
        /// </summary>
        public const Int32 OperacaoNaoPresencialOutros = 9;

        #region Declaração dos itens

        public static IndicadorPresencaComprador ObterOperacaoPresencial() => new OperacaoPresencial();

        public static IReadOnlyCollection<IndicadorPresencaComprador> Dados
        {
            get
            {
                // A new set is built on every read, so callers never share or change one list. The
                // set holds one instance per code constant.
                return new HashSet<IndicadorPresencaComprador>()
                {
                    new NaoSeAplica(),
                    new OperacaoPresencial(),
                    new OperacaoNaoPresencialPelaInternet(),
                    new OperacaoNaoPresencialTeleatendimento(),
                    new NfceEmOperacaoComEntregaADomicilio(),
                    new OperacaoPresencialForaEstabelecimento(),
                    new OperacaoNaoPresencialOutros()
                };
            }
        }

        /// <summary>
        /// This is a linear search over a freshly built set of seven items on each call.
        /// </summary>
        public static IndicadorPresencaComprador ObterPorCodigo(int codigo)
        {
            // This returns null for a code not in the set. Compare the factory, which falls back
            // to code 9 instead.
            return Dados.FirstOrDefault(x => x.Codigo == codigo);
        }

        #endregion

        public IndicadoresPresencaComprador()
        { }
    }

    public class IndicadorPresencaCompradorFactory
    {
        public virtual IndicadorPresencaComprador Criar(int codigo)
        {
            switch (codigo)
            {
                // The case labels must stay compile-time constants, which is why the codes are
                // declared as const.
                case IndicadoresPresencaComprador.NaoSeAplica: return new NaoSeAplica();
                case IndicadoresPresencaComprador.OperacaoPresencial: return new OperacaoPresencial();
                case IndicadoresPresencaComprador.OperacaoNaoPresencialPelaInternet: return new OperacaoNaoPresencialPelaInternet();
                case IndicadoresPresencaComprador.OperacaoNaoPresencialTeleatendimento: return new OperacaoNaoPresencialTeleatendimento();
                case IndicadoresPresencaComprador.NfceEmOperacaoComEntregaADomicilio: return new NfceEmOperacaoComEntregaADomicilio();
                case IndicadoresPresencaComprador.OperacaoPresencialForaEstabelecimento: return new OperacaoPresencialForaEstabelecimento();
                // Any code not listed above, including 9 and codes that are not valid, maps to
                // OperacaoNaoPresencialOutros, so Criar never returns null.
                default: return new OperacaoNaoPresencialOutros();
            }
        }
    }
}
