/*
 * Declares the per-equipment, per-day master record that parents the 60A, 60D and 60I subrecords.
 * It repeats the sequence, Criar and Adicionar trio used by IRegistro10.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces
{
    public interface IRegistro60M : IRegistro
    {
        string Subtipo { get; }
        DateTime DataDeEmissao { get; set; }
        string NumeroDeSerieDeFabricacao { get; set; }
        /// <summary>
        /// Operation counters at the start and end of the day and the reduction and restart
        /// counters are plain ints.
        /// </summary>
        int NumeroDeOrdemSequencialDeEquipamento { get; set; }
        string ModeloDoDocumentoFiscal { get; set; }
        int NumeroDoContadorDeOrdemDeOperacaoNoInicioDoDia { get; set; }
        int NumeroDoContadorDeOrdemDeOperacaoNoFinalDoDia { get; set; }
        int NumeroDoContadorDeReducaoZ { get; set; }
        int ContadorDeReinicioDeOperacao { get; set; }
        decimal ValorDaVendaBruta { get; set; }
        decimal ValorDoTotalizadorGeralDoEquipamento { get; set; }

        /// <summary>
        /// Each subkind is exposed only as a read-only sequence; changes go through the Adicionar
        /// methods.
        /// </summary>
        IEnumerable<IRegistro60A> Registro60A { get; }
        IRegistro60A CriarRegistro60A();
        void AdicionarRegistro60A(IRegistro60A registro60A);

        IEnumerable<IRegistro60D> Registro60D { get; }
        IRegistro60D CriarRegistro60D();
        void AdicionarRegistro60D(IRegistro60D registro60D);

        IEnumerable<IRegistro60I> Registro60I { get; }
        IRegistro60I CriarRegistro60I();
        void AdicionarRegistro60I(IRegistro60I registro60I);
    }
}
