/*
 * Builds the fixed-width Sintegra line for register type 60 with subtype M and holds that record's
 * child records of subtypes A, D and I. Children are added through the Adicionar methods, which
 * queue a fresh copy of each one, and read back through properties that return a sorted snapshot.
 * The getters for issue date and document model check their values and add messages to Erros.
 * Because Layout reads those getters, calling it records any missing date or invalid model.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Classes
{
    public sealed class Registro60MDefault : Registro, IRegistro60M
    {
        /// <summary>
        /// An unset DateTime holds DateTime.MinValue, which is what the DataDeEmissao getter tests
        /// for.
        /// </summary>
        private DateTime _dataDeEmissao;
        private string _modeloDoDocumentoFiscal;
        /// <summary>
        /// The child queues are created in both constructors and never replaced. Enqueue is
        /// thread-safe, so children can be added from several threads.
        /// </summary>
        private readonly ConcurrentQueue<IRegistro60A> _registro60A;
        private readonly ConcurrentQueue<IRegistro60D> _registro60D;
        private readonly ConcurrentQueue<IRegistro60I> _registro60I;

        public Registro60MDefault()
        {
            _registro60A = new ConcurrentQueue<IRegistro60A>();
            _registro60D = new ConcurrentQueue<IRegistro60D>();
            _registro60I = new ConcurrentQueue<IRegistro60I>();
        }

        /// <summary>
        /// Copies through the setters, so no check runs on this instance yet. Reading from a
        /// Registro60MDefault source runs its checking getters, so any messages go to the source's
        /// Erros. A null source throws NullReferenceException.
        /// </summary>
        public Registro60MDefault(IRegistro60M registro60M)
        {
            DataDeEmissao = registro60M.DataDeEmissao;
            ModeloDoDocumentoFiscal = registro60M.ModeloDoDocumentoFiscal;
            NumeroDeSerieDeFabricacao = registro60M.NumeroDeSerieDeFabricacao;
            NumeroDeOrdemSequencialDeEquipamento = registro60M.NumeroDeOrdemSequencialDeEquipamento;
            NumeroDoContadorDeOrdemDeOperacaoNoInicioDoDia = registro60M.NumeroDoContadorDeOrdemDeOperacaoNoInicioDoDia;
            NumeroDoContadorDeOrdemDeOperacaoNoFinalDoDia = registro60M.NumeroDoContadorDeOrdemDeOperacaoNoFinalDoDia;
            NumeroDoContadorDeReducaoZ = registro60M.NumeroDoContadorDeReducaoZ;
            ContadorDeReinicioDeOperacao = registro60M.ContadorDeReinicioDeOperacao;
            ValorDaVendaBruta = registro60M.ValorDaVendaBruta;
            ValorDoTotalizadorGeralDoEquipamento = registro60M.ValorDoTotalizadorGeralDoEquipamento;

            // The new queues hold the same child objects the source exposes; they are not wrapped
            // in new copies as Adicionar does.
            _registro60A = new ConcurrentQueue<IRegistro60A>(registro60M.Registro60A);
            _registro60D = new ConcurrentQueue<IRegistro60D>(registro60M.Registro60D);
            _registro60I = new ConcurrentQueue<IRegistro60I>(registro60M.Registro60I);
        }

        public override string REG => "60";
        public string Subtipo => "M";

        #region Propriedades
        public DateTime DataDeEmissao
        {
            get 
            {
                // The check runs on every read, so each read of an unset date adds another
                // message. The unset value is still returned.
                if (_dataDeEmissao.Date == DateTime.MinValue.Date)
                    Erros.Add("Campo Data de emissão não foi informado.");

                return _dataDeEmissao;
            }
            set => _dataDeEmissao = value;
        }
        public string NumeroDeSerieDeFabricacao { get; set; }
        public int NumeroDeOrdemSequencialDeEquipamento { get; set; }
        public string ModeloDoDocumentoFiscal
        {
            get
            {
                // Only "2B", "2C" and "2D" pass. For example, "2E" adds a message but is still
                // returned and written by Layout.
                if (!_modeloDoDocumentoFiscal.StringIn(new[] {"2B", "2C", "2D"}))
                    Erros.Add("Campo Código do modelo inválido para o registro.");

                return _modeloDoDocumentoFiscal;
            }
            set => _modeloDoDocumentoFiscal = value;
        }
        public int NumeroDoContadorDeOrdemDeOperacaoNoInicioDoDia { get; set; }
        public int NumeroDoContadorDeOrdemDeOperacaoNoFinalDoDia { get; set; }
        public int NumeroDoContadorDeReducaoZ { get; set; }
        public int ContadorDeReinicioDeOperacao { get; set; }
        public decimal ValorDaVendaBruta { get; set; }
        public decimal ValorDoTotalizadorGeralDoEquipamento { get; set; }
        /// <summary>
        /// Each read sorts the queue by issue date, then serial number, into a new list. Later
        /// additions do not change a list already returned.
        /// </summary>
        public IEnumerable<IRegistro60A> Registro60A => _registro60A
            .OrderBy(ordem => ordem.DataDeEmissao)
            .ThenBy(ordem => ordem.NumeroDeSerieDeFabricacao)
            .ToList();

        public IRegistro60A CriarRegistro60A()
        {
            return new Registro60ADefault();
        }

        /// <summary>
        /// Queues a new Registro60ADefault built from the argument, so later changes to the
        /// caller's object do not reach this record.
        /// </summary>
        public void AdicionarRegistro60A(IRegistro60A registro60A)
        {
            _registro60A.Enqueue(new Registro60ADefault(registro60A));
        }

        public IEnumerable<IRegistro60D> Registro60D => _registro60D
            .OrderBy(ordem => ordem.DataDeEmissao)
            .ThenBy(ordem => ordem.NumeroDeSerieDeFabricacao)
            .ToList();

        public IRegistro60D CriarRegistro60D()
        {
            return new Registro60DDefault();
        }

        public void AdicionarRegistro60D(IRegistro60D registro60D)
        {
            _registro60D.Enqueue(new Registro60DDefault(registro60D));
        }

        public IEnumerable<IRegistro60I> Registro60I => _registro60I
            .OrderBy(ordem => ordem.DataDeEmissao)
            .ThenBy(ordem => ordem.NumeroDeSerieDeFabricacao)
            .ToList();

        public IRegistro60I CriarRegistro60I()
        {
            return new Registro60IDefault();
        }

        public void AdicionarRegistro60I(IRegistro60I registro60I)
        {
            _registro60I.Enqueue(new Registro60IDefault(registro60I));
        }
        #endregion
        #region Layout
        /// <summary>
        /// Field order and widths follow the register: 2-digit REG, 1-char subtype, date, 20-char
        /// serial number, 3-digit order number, 2-char model, three 6-digit counters, a 3-digit
        /// restart counter, two 16-wide values with 2 decimals, and 37 blank characters.
        /// </summary>
        public override string Layout()
        {
            return string.Empty + REG.FormatarNumericoSintegra(2, true) +
                                  Subtipo.FormatarAlfanumericoSintegra(1, true) +
                                  DataDeEmissao.FormatarDataSintegra() +
                                  NumeroDeSerieDeFabricacao.FormatarAlfanumericoSintegra(20, true) +
                                  NumeroDeOrdemSequencialDeEquipamento.FormatarNumericoSintegra(3) +
                                  ModeloDoDocumentoFiscal.FormatarAlfanumericoSintegra(2, true) +
                                  NumeroDoContadorDeOrdemDeOperacaoNoInicioDoDia.FormatarNumericoSintegra(6) +
                                  NumeroDoContadorDeOrdemDeOperacaoNoFinalDoDia.FormatarNumericoSintegra(6) +
                                  NumeroDoContadorDeReducaoZ.FormatarNumericoSintegra(6) +
                                  ContadorDeReinicioDeOperacao.FormatarNumericoSintegra(3) +
                                  ValorDaVendaBruta.FormatarNumericoSintegra(16, 2, true) +
                                  ValorDoTotalizadorGeralDoEquipamento.FormatarNumericoSintegra(16, 2, true) +
                                  string.Empty.FormatarAlfanumericoSintegra(37, true);
        }
        #endregion
    }
}
