/*
 * Edits the MFe settings of the point of sale. The constructor wraps the stored ConfiguracaoMFe in
 * child view models for PDV number, SAT serial number, activation code, certificate type and
 * server address, and ProjectedAsViewModel then positions the serial combo and copies the address
 * from the stored DTO. On save, AtualizarDto calls RetornarMfe, which rebuilds a ConfiguracaoMFe
 * from the current inputs and hands it to the client configuration. The activation code is held
 * decrypted while it is edited and is encrypted again only when the configuration is rebuilt.
 */
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Cryptography;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Cryptography;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Tipos;
using Otus.Modulo.Configuracoes.ViewModels.Tipos;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class MFeViewModel : ViewModelDtoBase<ConfiguracaoMFe>
    {
        private readonly ICrypto _aesCrypto;

        public MFeViewModel(ConfiguracaoMFe mfe) : base(mfe)
        {
            var numeroPdv = new InteiroDto {Titulo = "Número PDV", Valor = mfe.NumeroPdv};
            NumeroPdv = new InteiroViewModel(numeroPdv, "");

            // Each SAT of the logged company's point of sale becomes an option whose code is its
            // list position and whose text is its manufacture number. Only the text is matched on
            // load and saved back, so with two SATs the second gets code 1 but is found and stored
            // by its manufacture number.
            var numerosSerie = DadosSistema.EmpresaLogada.PontoDeVenda.Sats.Select((x, y) => new CodigoDescricaoDto { Codigo = y, Descricao = x.NumeroFabricacao });
            var comboBoxNumeroSerie = new ComboBoxDto { Opcoes = numerosSerie, Titulo = "Número de série", Valor = 0 };
            NumerosSerie = new ComboBoxViewModel(comboBoxNumeroSerie, "");

            // SetCurrent runs before Create, and the instance kept in _aesCrypto both decrypts the
            // stored code here and encrypts the edited one in RetornarMfe.
            CryptoFactory.SetCurrent(new AESCryptoFactory());
            _aesCrypto = CryptoFactory.Create();
            // The stored code is decrypted only when the configuration is marked as configured;
            // otherwise the password field starts empty.
            var codigoDeAtivacaoDescriptografado = mfe.MfeConfigurado ? _aesCrypto.Decrypt(mfe.CodigoAtivacao) : string.Empty;
            var codigoAtivacao = new SenhaDto { Titulo = "Código de ativação", Valor = codigoDeAtivacaoDescriptografado };
            CodigoAtivacao = new SenhaViewModel(codigoAtivacao);

            // Certificate options use the enum value as code and the pair key as text, and the
            // combo starts at code 0.
            var tiposCertificadoDigital = HelperEnum.ObterParDeValores<TipoCertificadoSat>().Select(x => new CodigoDescricaoDto {Codigo = (int) x.Value, Descricao = x.Key});
            var comboBoxTipoCertificadoDigital = new ComboBoxDto { Opcoes = tiposCertificadoDigital, Titulo = "Tipo do certificado digital", Valor = 0 };
            TiposCertificado = new ComboBoxViewModel(comboBoxTipoCertificadoDigital, "");

            var ip = new TextoDto { Titulo = "IP ou nome do servidor SAT/MFE"};
            Ip = new IpViewModel(ip);
        }

        public InteiroViewModel NumeroPdv { get; protected set; }
        public ComboBoxViewModel NumerosSerie { get; protected set; }
        public SenhaViewModel CodigoAtivacao { get; protected set; }
        public ComboBoxViewModel TiposCertificado { get; protected set; }

        public IpViewModel Ip
        {
            get => GetProperty(() => Ip);
            set => SetProperty(() => Ip, value);
        }

        public Visibility PossuiMfe
        {
            get
            {
                // Hides the MFe section whenever the system cannot emit MFe.
                if (!DadosSistema.PodeEmitirMfe)
                    return Visibility.Collapsed;

                return Visibility.Visible;
            }
        }

        public override void ProjectedAsViewModel()
        {
            if (Dto == null)
                return;

            // Selects the serial option whose text equals the stored serial number; the address is
            // copied as is.
            NumerosSerie.ComboBox.Posicionar(x => x.Descricao == Dto.NumeroSerie);
            Ip.Valor = Dto?.Ip;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            ((dynamic)dto as ConfiguracaoDto)?.ConfiguracaoClient.SetarMfe(RetornarMfe());
        }

        public ConfiguracaoMFe RetornarMfe()
        {
            // A PDV number of 0 yields null, and AtualizarDto passes that null on to SetarMfe.
            if (NumeroPdv.Valor == 0)
                return null;

            // An empty activation code is stored as an empty string instead of being encrypted,
            // and no selected serial option gives a null serial number.
            return ConfiguracaoMFe.Criar()
                                  .ComNumeroPdv(NumeroPdv.Valor)
                                  .ComNumeroSerie(NumerosSerie.ComboBox.ItemSelecionado?.Descricao)
                                  .ComCodigoAtivacao(!string.IsNullOrEmpty(CodigoAtivacao.Valor) ? _aesCrypto.Encrypt(CodigoAtivacao.Valor) : string.Empty)
                                  .ComIp(Ip.Valor);
        }

        public override void Dispose()
        {
            // Releases the two combo view models before the base disposal.
            NumerosSerie?.Dispose();
            TiposCertificado?.Dispose();
            base.Dispose();
        }
    }
}
