/*
 * Loads the weather for one match and pool as soon as the view model is built: the constructor
 * creates a command bound to both ids and runs it at once.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.Constants;
using AlreTor.BLL.DAL.Remote.Service;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
	public class WeatherViewModel : ViewModelBase
	{
		WeatherDTO weather;
		string failedGettingWeatherData;

		public WeatherDTO Weather
		{
			get => weather;
			set => this.RaiseAndSetIfChanged(ref weather, value);
		}

		public ReactiveUI.ReactiveCommand<Unit, WeatherDTO> GetWeather { get; private set; }

		public WeatherViewModel(int matchId, int poolId) : base()
		{
			GetWeather = ReactiveUI.ReactiveCommand.CreateFromTask((_) => GetWeatherByMatchAndPoolImpl(matchId, poolId));
			GetWeather.Execute().Subscribe();
		}

		private async Task<WeatherDTO> GetWeatherByMatchAndPoolImpl(int matchId, int poolId)
		{
			// IsBusy is reset in a finally block, so it also clears if the service call throws.
			IsBusy = true;
			try
			{
				var result = await ServiceAPI.Weather.GetWeatherByMatchAndPool(matchId, poolId);

				if (result != null)
				{
					// The command itself emits null, so observers read the result from the Weather
					// property, which stays unchanged when the response is null.
					Weather = result.Single;
				}

				return null;
			}
			finally
			{
				IsBusy = false;
			}
		}
	}
}
