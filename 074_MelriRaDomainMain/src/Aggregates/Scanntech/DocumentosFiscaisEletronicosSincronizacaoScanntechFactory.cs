/*
 * Collects values through chained Setar calls, each of which stores one field and returns the same
 * instance, and then Criar builds a sync record from them. The isMovimentacao flag decides the
 * type. When true, Criar yields a MovimentacaoSincronizacaoScanntech carrying the reference,
 * number, cancel flag and total. Otherwise it yields a FechamentoDiarioSincronizacaoScanntech that
 * uses only company, date and PDV number. Sincronizado, Versao and Id come from the
 * ObjetoScanntechFactory base. Fields that are never set reach the constructors with their default
 * values.
 */
using System;
using System.Runtime.CompilerServices;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.Scanntech
{
    public class DocumentosFiscaisEletronicosSincronizacaoScanntechFactory : ObjetoScanntechFactory<DocumentosFiscaisEletronicosSincronizacaoScanntechFactory>
    {
        /// <summary>
        /// Read only by the movement branch of Criar and ignored when a daily closing is built.
        /// </summary>
        private ObjectId MovimentacaoReferencia;
        private long Numero;
        private DateTime Data;
        private ObjectId EmpresaReferencia;
        private int NumeroPdv;
        private bool isMovimentacao;
        private bool Cancelada;
        private decimal Total;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DocumentosFiscaisEletronicosSincronizacaoScanntechFactory SetarMovimentacaoReferencia(ObjectId movimentacaoReferencia)
        {
            MovimentacaoReferencia = movimentacaoReferencia;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DocumentosFiscaisEletronicosSincronizacaoScanntechFactory SetarNumero(long numero)
        {
            Numero = numero;
            return this;
        }
        

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DocumentosFiscaisEletronicosSincronizacaoScanntechFactory SetarData(DateTime data)
        {
            Data = data;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DocumentosFiscaisEletronicosSincronizacaoScanntechFactory SetarEmpresaReferencia(ObjectId empresaReferencia)
        {
            EmpresaReferencia = empresaReferencia;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DocumentosFiscaisEletronicosSincronizacaoScanntechFactory SetarNumeroPdv(int numeroPdv)
        {
            NumeroPdv = numeroPdv;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DocumentosFiscaisEletronicosSincronizacaoScanntechFactory SetarIsMovimentacao(bool isMovimentacao)
        {
            this.isMovimentacao = isMovimentacao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DocumentosFiscaisEletronicosSincronizacaoScanntechFactory SetarIsCancelada(bool cancelada)
        {
            Cancelada = cancelada;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DocumentosFiscaisEletronicosSincronizacaoScanntechFactory SetarTotal(decimal total)
        {
            Total = total;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoScanntechBase Criar()
        {
            // The flag is read at creation time, so the last SetarIsMovimentacao call wins. If it
            // was never called, it stays false and a daily closing is produced.
            if (isMovimentacao)
                return new MovimentacaoSincronizacaoScanntech(Sincronizado, MovimentacaoReferencia, EmpresaReferencia, Numero, Data, NumeroPdv, Cancelada, Total, Versao, Id);
            
            // Numero, Cancelada, Total and MovimentacaoReferencia are not passed here, so values
            // set for them are dropped.
            return new FechamentoDiarioSincronizacaoScanntech(Sincronizado, EmpresaReferencia, Data, NumeroPdv, Versao, Id);
        }
    }
}
