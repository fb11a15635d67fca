using System;
using MelriRa.Domain.Core;
using MongoDB.Bson;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Akka;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Types;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos
{
    using System.Runtime.CompilerServices;
    /// <summary>
    /// Records are kept in this Mongo collection and tied to a company through EmpresaReferencia.
    /// </summary>
    [CollectionName("QuebrasContinuidadeEncerrante")]
    public class RegistroQuebraContinuidadeEncerrante : Entity, IEntityEmpresa
    {
        #region Propriedades

        private QuebraContinuidadeEncerranteResponse quebraContinuidadeEncerrante;
        /// <summary>
        /// Propriedade que será responsável por armazenar (Salvar) a <see cref="QuebraContinuidadeEncerranteResponse"/>
        /// </summary>
        public virtual QuebraContinuidadeEncerranteResponse QuebraContinuidadeEncerrante
        {
            get { return quebraContinuidadeEncerrante; }
            protected set { quebraContinuidadeEncerrante = value; }
        }

        private ObjectId idEmpresaReferencia;
        /// <summary>
        /// Propriedade que será responsável por armazenar (Salvar) o <see cref="ObjectId"/> do tipo <see cref="Aggregates.Empresas.EmpresaReferencia"/>
        /// </summary>
        public virtual ObjectId EmpresaReferencia
        {
            get { return idEmpresaReferencia; }
            protected set { idEmpresaReferencia = value; }
        }

        #endregion

        #region Construtor
        /// <summary>
        /// Construtor específico para "hidratação" da entidade (carregar do MongoDb e criar a entidade em tempo de execução)
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RegistroQuebraContinuidadeEncerrante() { }

        /// <summary>
        /// Baseado no último abastecimento lido e consumido na memória deve-se indicar quebra do encerrante
        /// </summary>
        /// <param name="abastecimento">Último abastecimento lido, trazido do MongoDb</param>
        /// <param name="idEmpresa">Id da empresa</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RegistroQuebraContinuidadeEncerrante(IAbastecimento abastecimento, string idEmpresa)
            : base(true, TimeSpan.FromTicks(DateTime.Now.Ticks), ObjectId.GenerateNewId())
        {
            // ObjectId.Parse throws on a malformed id, so building the record fails before any
            // model is created.
            this.EmpresaReferencia = ObjectId.Parse(idEmpresa);

            // cria model
            this.QuebraContinuidadeEncerrante = new QuebraContinuidadeEncerranteResponse(this.Id.ToString(),
                abastecimento.IdBico, abastecimento.Id, abastecimento.NumeroDoBicoNoSoftware,
                abastecimento.NumeroDaBomba, idEmpresa, abastecimento.DataHora,
                (decimal)0, abastecimento.PrecoUnitario, (decimal)0, (new Decimal(1000000)), (decimal)0, MotivoDescontinuidade.ViradaDoEncerrante);
        }

        /// <summary>
        /// Construtor para a entidade quebra do encerrante do tipo <see cref="QuebraContinuidadeEncerranteResponse"/>
        /// </summary>
        /// <param name="notificacao">Notificação da situação de comunicação do bico com os valores para gravar a entidade</param>
        /// <param name="ultimoAbastecimento">Ultimo abastecimento do tipo<see cref="IAbastecimento"/> lido na bomba</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RegistroQuebraContinuidadeEncerrante(NotificouSituacaoComunicacaoBicoResponse notificacao, IAbastecimento ultimoAbastecimento)
            : base(true, TimeSpan.FromTicks(DateTime.Now.Ticks), ObjectId.GenerateNewId())
        {
            // The company id comes from the notification rather than a separate argument, so this
            // record is filed under whatever company the pump reported.
            this.EmpresaReferencia = HelperObjectId.TryParseReferencia(notificacao.IdEmpresa);

            // Litres dispensed between the last recorded fueling and the reading the pump
            // reported, e.g. 5030.50 - 5000.00 = 30.50.
            decimal itensEmTransito = notificacao.Encerrante - ultimoAbastecimento.EncerranteFinal;

            // Truncated, not rounded: 30.50 litres at 5.799 gives 176.8695, stored as 176.86.
            decimal valor = HelperDecimal.TruncarDuasCasasDecimais(itensEmTransito * ultimoAbastecimento.PrecoUnitario);

            // cria model
            this.QuebraContinuidadeEncerrante = new QuebraContinuidadeEncerranteResponse(this.Id.ToString(),
                ultimoAbastecimento.IdBico, string.Empty, ultimoAbastecimento.NumeroDoBicoNoSoftware,
                ultimoAbastecimento.NumeroDaBomba, notificacao.IdEmpresa, notificacao.DataHora,
                (decimal)itensEmTransito, ultimoAbastecimento.PrecoUnitario, (decimal)valor, ultimoAbastecimento.EncerranteFinal, notificacao.Encerrante, MotivoDescontinuidade.NaoInformado);
        }

        /// <summary>
        /// Construtor para a entidade de ajuste de continuidade do encerrante entre os abastecimentos.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RegistroQuebraContinuidadeEncerrante(IAbastecimento abastecimento, IAbastecimento abastecimentoAnterior, string idEmpresa)
            : base(true, TimeSpan.FromTicks(DateTime.Now.Ticks), ObjectId.GenerateNewId())
        {
            // Derives the litres unaccounted for between two consecutive fuelings and prices them
            // at the later fueling's unit price.
            this.EmpresaReferencia = ObjectId.Parse(idEmpresa);

            // The start reading of this fueling is its final reading minus the litres it
            // dispensed, e.g. 1250.40 - 40.40 = 1210.00; it is rounded to two places so the
            // subtraction matches the stored totalizer precision.
            decimal encerranteInicial = HelperDecimal.ArredondarParaDuasCasasDecimais(abastecimento.EncerranteFinal - abastecimento.Litros);

            // Positive when the counter advanced with no fueling recorded, e.g. 1210.00 - 1200.00
            // = 10.00 litres; it is negative if the readings overlap, and that sign carries into
            // the value.
            decimal encerranteDiferente = encerranteInicial - abastecimentoAnterior.EncerranteFinal;

            // The value is truncated, not rounded, to two places: 10.00 litres at 5.799 gives
            // 57.99.
            decimal valor = HelperDecimal.TruncarDuasCasasDecimais(encerranteDiferente * abastecimento.PrecoUnitario);

            // cria model
            this.QuebraContinuidadeEncerrante = new QuebraContinuidadeEncerranteResponse(this.Id.ToString(),
                abastecimento.IdBico, abastecimento.Id, abastecimento.NumeroDoBicoNoSoftware,
                abastecimento.NumeroDaBomba, idEmpresa, abastecimento.DataHora,
                encerranteDiferente, abastecimento.PrecoUnitario, valor, abastecimentoAnterior.EncerranteFinal, encerranteInicial, MotivoDescontinuidade.NaoInformado);
        }
        #endregion
    }
}
