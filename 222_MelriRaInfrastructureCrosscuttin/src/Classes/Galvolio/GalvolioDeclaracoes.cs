/*
 * Wraps the GarroVex.Galvolio COM component, created once per instance, and exposes its Fcm and
 * IdCode operations as thin pass-through methods. Every method forwards its byte and int arguments
 * unchanged and returns the component's int result as is, so callers interpret those codes
 * themselves. The Fcm methods address devices by slave, pump and nozzle, and the IdCode methods by
 * mab, pump and nozzle.
 */
using System;
using System.Runtime.InteropServices;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.Galvolio
{
    public class GalvolioDeclaracoes
    {
        private readonly GarroVex.Galvolio _galvolio;
        /// <summary>
        /// Gives callers direct access to the same COM object for members not wrapped here.
        /// </summary>
        public GarroVex.Galvolio Galvolio => _galvolio;

        public GalvolioDeclaracoes()
        {
            // The COM class is located by its CLSID rather than through a referenced type, and the
            // new instance is cast to the interop type. Any failure to create or cast it surfaces
            // as an exception from this constructor.
            var tableType = Marshal.GetTypeFromCLSID(new Guid("2276708D-2206-4FDE-8E3E-78809562E5F8"));
            _galvolio = (GarroVex.Galvolio) Activator.CreateInstance(tableType);
        }

        //Declaração de métodos para uso do activeX
        public int FcmOpen(byte master)
        {
            return _galvolio.FcmOpen(master);
        }

        public int FcmClose()
        {
            return _galvolio.FcmClose();
        }

        public int FcmSetNumSlaves(byte slaves)
        {
            return _galvolio.FcmSetNumSlaves(slaves);
        }

        public int FcmConfigConcentrador(byte slave, byte bombas, byte modoOperacao, byte formatoMensagem)
        {
            return _galvolio.FcmConfigConcentrador(slave, bombas, modoOperacao, formatoMensagem);
        }

        public int FcmObtemStatusBomba(byte slave, byte bomba)
        {
            return _galvolio.FcmObtemStatusBomba(slave, bomba);
        }

        public int FcmSolicitaVersaoSlave(byte slave)
        {
            return _galvolio.FcmSolicitaVersaoSlave(slave);
        }

        /// <summary>
        /// The price is passed as an integer together with its count of decimal places, not as a
        /// decimal value.
        /// </summary>
        public int FcmTrocaPreco(byte slave, byte bomba, byte bico, int preco, byte casasDecimais)
        {
            return _galvolio.FcmTrocaPreco(slave, bomba, bico, preco, casasDecimais);
        }

        /// <summary>
        /// Unlike the other wrappers, this name differs from the member it forwards to,
        /// FcmSolicitaPrecoPorLitro.
        /// </summary>
        public int FcmObtemPrecoPorLitro(byte slave, byte bomba, byte bico)
        {
            return _galvolio.FcmSolicitaPrecoPorLitro(slave, bomba, bico);
        }

        public int FcmSolicitaTotalizador(byte slave, byte bomba, byte bico)
        {
            return _galvolio.FcmSolicitaTotalizador(slave, bomba, bico);
        }

        /// <summary>
        /// Volume uses the same integer-plus-decimal-places form as the price in FcmTrocaPreco.
        /// </summary>
        public int FcmProgramaPrePago(byte slave, byte bomba, byte bico, int volume, byte volumeCasaDecimal)
        {
            return _galvolio.FcmProgramaPrePago(slave, bomba, bico, volume, volumeCasaDecimal);
        }

        public int FcmAutorizaAbastecimento(byte slave, byte bomba, byte bico)
        {
            return _galvolio.FcmAutorizaAbastecimento(slave, bomba, bico);
        }

        /// <summary>
        /// The Fcm lock takes only slave and pump, while IdCodeTravaBomba also takes a nozzle.
        /// </summary>
        public int FcmTravaBomba(byte slave, byte bomba)
        {
            return _galvolio.FcmTravaBomba(slave, bomba);
        }

        public int IdCodeOpen(byte numeroMabs)
        {
            return _galvolio.IdCodeOpen(numeroMabs);
        }

        public int IdCodeObtemAbastecimento(byte flag)
        {
            return _galvolio.IdCodeObtemAbastecimento(flag);
        }

        public int IdCodeClose()
        {
            return _galvolio.IdCodeClose();
        }

        public int IdCodeObtemConfiguracaoMab(byte mab)
        {
            return _galvolio.IdCodeObtemConfiguracaoMab(mab);
        }

        public int IdCodeObtemStatusBomba(byte mab, byte bomba)
        {
            return _galvolio.IdCodeObtemStatusBomba(mab, bomba);
        }

        public int IdCodeAutorizaAbastecimento(byte mab, byte bomba, byte bico)
        {
            return _galvolio.IdCodeAutorizaAbastecimento(mab, bomba, bico);
        }

        public int IdCodeTravaBomba(byte mab, byte bomba, byte bico)
        {
            return _galvolio.IdCodeTravaBomba(mab, bomba, bico);
        }

        public int IdCodeTrocaPrecoPorLitro(byte mab, byte bomba, byte bico, int preco, byte casasDecimais)
        {
            return _galvolio.IdCodeTrocaPrecoPorLitro(mab, bomba, bico, preco, casasDecimais);
        }

        public int IdCodeObtemPrecoPorLitro(byte mab, byte bomba, byte bico)
        {
            return _galvolio.IdCodeObtemPrecoPorLitro(mab, bomba, bico);
        }

        /// <summary>
        /// The pre-pay value is given as an integer plus decimal places, like
        /// IdCodeTrocaPrecoPorLitro.
        /// </summary>
        public int IdCodeSetaPrePago(byte mab, byte bomba, byte bico, int preco, byte casasDecimais)
        {
            return _galvolio.IdCodeSetaPrePago(mab, bomba, bico, preco, casasDecimais);
        }

        public int IdCodeObtemTotalizador(byte mab, byte bomba, byte bico)
        {
            return _galvolio.IdCodeObtemTotalizador(mab, bomba, bico);
        }
    }
}
